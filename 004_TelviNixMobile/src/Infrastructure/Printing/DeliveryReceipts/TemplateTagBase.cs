/*
 * Shared state of a template tag: its type, the text to print (which subclasses may override) and
 * a format string.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    public abstract class TemplateTagBase : ITemplateTag
    {
        public TemplateTagTypes TagType { get; set; }

        public virtual string TextToPrint { get; set; }

        public string FormatString { get; set; }
    }
}
