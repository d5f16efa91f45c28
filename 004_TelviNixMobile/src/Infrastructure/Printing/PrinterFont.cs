/*
 * Font code and scale, optionally tied to a language; Clone copies all three.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrinterFont
{
	public string Code { get; set; }
	public int Scale { get; set; }
	
	public PrinterLanguage? PrinterType { get; set; }

	public PrinterFont Clone() => new() { Code = Code, PrinterType = PrinterType, Scale = Scale };
}
