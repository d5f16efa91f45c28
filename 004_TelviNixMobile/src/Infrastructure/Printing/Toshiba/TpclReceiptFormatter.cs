using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing.Toshiba;

/// <summary>
/// Converts a receipt definition to Tpcl commands.
/// </summary>
public class TpclReceiptFormatter : IReceiptFormatter
{
    private readonly IPrintBitmapFactory bitmapFactory;
    private const int MaxPageHeight = 9999;

    /// <summary>
    /// Create instance of class <see cref="TpclReceiptFormatter"/>.
    /// </summary>
    public TpclReceiptFormatter()
    {
        this.bitmapFactory = IoC.Resolve<IPrintBitmapFactory>();
    }

    /// <summary>
    ///     The default font to use if the receipt text does not specify a font.
    /// </summary>
    public static PrinterFont DefaultFont = new PrinterFont
    {
        PrinterType = PrinterLanguage.Toshiba,
        Code = "Q",
        Scale = 5
    };

    /// <summary>
    ///     The default line height (height for each printed line) to use if the receipt doesn't specify a value.
    /// </summary>
    public static int DefaultLineHeight = 40;

    /// <summary>
    ///     The minimum font scale.
    /// </summary>
    public int MinimumFontScale => 5;

    /// <summary>
    ///     The maximum font scale.
    /// </summary>
    public int MaximumFontScale => 95;

    /// <summary>
    /// Format the receipt.
    /// </summary>
    /// <param name="receipt">The receipt to format.</param>
    /// <returns>The formatted receipt as a list of Tpcl print job text.</returns>
    public IEnumerable<PrintJob> Format(Receipt receipt)
    {
        var lineHeight = receipt.LineHeight;
        var font = this.GetValidFont(receipt);
        // Unlike the Zebra formatter, the command factory here also receives the receipt's code
        // page and line height.
        var printDocument = new PrintDocument(new TpclCommandFactory(font.Scale, font.Code, receipt.CodePage, lineHeight), lineHeight, MaxPageHeight);

        foreach (var line in receipt.Lines)
        {
            // A carriage return goes through AddText even when the text is empty. Only the first
            // matching part of each line is printed.
            if (line.Text.HasValue() || line.IsCarriageReturn)
            {
                printDocument.AddText(line.Text);
            }
            else if (line.Barcode != null)
            {
                printDocument.AddBarcode(line.Barcode.Text, line.Barcode.XPosition, line.Barcode.HeightInMm);
            }
            else if (line.Logo != null && line.Logo.Any())
            {
                using var bitmap = this.bitmapFactory.FromByteArray(line.Logo);
                printDocument.AddHexModeBitmap(bitmap);
            }
            else if (line.Signature != null && line.Signature.Any())
            {
                // The signature bitmap is built with twice the line height here, where the Zebra
                // formatter uses three times; with the default of 40 that would be 80.
                using var bitmap = this.bitmapFactory.FromByteArray(line.Signature, lineHeight * 2);
                printDocument.AddHexModeBitmap(bitmap);
            }
        }

        // Pages with no content are skipped, so a receipt with no printable lines produces an
        // empty sequence.
        return printDocument.Pages.Where(p => p.HasContent).Select(p => p.ToPrintJob());
    }

    private PrinterFont GetValidFont(Receipt receipt)
    {
        var font = receipt.Font ?? DefaultFont;

        // The scale is clamped to between 5 and 95 on the font object itself, which may be the
        // shared DefaultFont.
        font.ApplyMinimumAndMaximumScaleFor(this);
        return font;
    }
}
