/*
 * Describes one print template tag: its tag type, the text to print and a format string, all
 * settable.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public interface ITemplateTag
    {
        TemplateTagTypes TagType { get; set; }
        string TextToPrint { get; set; }
        string FormatString { get; set; }
    }
}
