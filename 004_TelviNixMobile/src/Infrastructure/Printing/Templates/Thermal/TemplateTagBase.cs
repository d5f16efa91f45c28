/*
 * Holds the tag type, print text and format string shared by template tags.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public abstract class TemplateTagBase : ITemplateTag
{
    public TemplateTagTypes TagType { get; set; }
    public virtual string TextToPrint { get; set; }
    public string FormatString { get; set; }
}
