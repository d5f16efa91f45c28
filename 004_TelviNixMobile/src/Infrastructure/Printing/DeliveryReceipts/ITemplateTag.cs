/*
 * Contract for a template tag's type, text to print and format string, all settable.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    public interface ITemplateTag
    {
        TemplateTagTypes TagType { get; set; }
        string TextToPrint { get; set; }
        string FormatString { get; set; }
    }
}
