/*
 * Holds the layout and encoding settings for one printer language. CreateFrom reads the template's
 * font and line height for that language and fills in per-language defaults: Zebra lengths are in
 * dots, and Toshiba lengths are in tenths of a millimetre with a template code page.
 */
using System.Text;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrintDocumentFormat
{
	public PrinterLanguage Language { get; set; }
	public int LineHeight { get; set; }
	public int MaxPageHeight { get; set; }
	public PrinterFont Font { get; set; }

	public int? CodePage { get; set; }

	public PrintImageSettings ImageSettings { get; set; }
	public int BarcodeConversionFactor { get; set; }
	public string StandardUnitOfMeasure { get; set; }

	/// <summary>
	/// Without a code page, the text form is UTF-8; the Toshiba format always sets a code page from
	/// the template.
	/// </summary>
	public Encoding Encoding => CodePage == null ? Encoding.UTF8 : Encoding.GetEncoding(CodePage.Value);

	public static PrintDocumentFormat CreateFrom(TemplateDocument template, PrinterLanguage language)
	{
		var font = template.GetFontFor(language);
		var lineHeight = template.GetLineHeightFor(language);

		return language switch
		{
			PrinterLanguage.Zebra => ZplDocumentFormat(font, lineHeight),
			PrinterLanguage.Toshiba => TpclDocumentFormat(font, lineHeight, template.CodePage),
			_ => throw new Exception($"Unexpected printer language: {language}")
		};
	}

	private static PrintDocumentFormat ZplDocumentFormat(PrinterFont font, int lineHeightInDots) =>
		new()
		{
			Language = PrinterLanguage.Zebra,
			LineHeight = lineHeightInDots > 0 ? lineHeightInDots : 24,
			Font = font ?? PrinterDefaults.Zebra.Font,
			MaxPageHeight = 32000,
			ImageSettings = PrintImageSettings.Default(),
			BarcodeConversionFactor = 8,
			StandardUnitOfMeasure = "Dots (0.8mm on a 203dpi printer)"
		};

	private static PrintDocumentFormat TpclDocumentFormat(PrinterFont font, int lineHeightInDecimillimeters,
		int codePage) =>
		new()
		{
			Language = PrinterLanguage.Toshiba,
			LineHeight = lineHeightInDecimillimeters > 0 ? lineHeightInDecimillimeters : 40,
			CodePage = codePage,
			Font = font ?? PrinterDefaults.Toshiba.Font,
			MaxPageHeight = 9999,
			ImageSettings = PrinterDefaults.Toshiba.ImageSettings,
			BarcodeConversionFactor = 10,
			StandardUnitOfMeasure = "Decimillimeters (0.1mm)"
		};
}
