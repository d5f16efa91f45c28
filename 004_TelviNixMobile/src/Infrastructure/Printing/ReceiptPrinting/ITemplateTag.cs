/*
 * A template tag's type, its printed text and its format string.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public interface ITemplateTag
{
	public TemplateTagTypes TagType { get; set; }
	public string TextToPrint { get; set; }
	public string FormatString { get; set; }
}
