/*
 * A line height, optionally tied to a printer language, with a copying Clone.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrinterLineHeight
{
	public int LineHeight { get; set; }
	public PrinterLanguage? PrinterType { get; set; }

	public PrinterLineHeight Clone() => new() { LineHeight = LineHeight, PrinterType = PrinterType };
}
