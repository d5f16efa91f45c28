using System.Text;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing.Zebra;

/// <summary>
/// Converts a receipt definition to Zpl commands.
/// </summary>
public class ZplReceiptFormatter : IReceiptFormatter
{
    private const int MaxPageHeight = 32000;
    private readonly IPrintBitmapFactory bitmapFactory;

    /// <summary>
    /// Create instance of class <see cref="ZplReceiptFormatter"/>.
    /// </summary>
    public ZplReceiptFormatter()
    {
        this.bitmapFactory = IoC.Resolve<IPrintBitmapFactory>();
    }

    /// <summary>
    ///     The default font to use if the printer text does not specify a font.
    /// </summary>
    public static PrinterFont DefaultFont = new PrinterFont
    {
        PrinterType = PrinterLanguage.Zebra,
        Code = "D",
        Scale = 18
    };

    /// <summary>
    ///     The default line height (height for each printed line) to use if the printer text doesn't specify a value.
    /// </summary>
    public static int DefaultLineHeight = 24;

    /// <summary>
    ///     The minimum font scale.
    /// </summary>
    public int MinimumFontScale => 10;

    /// <summary>
    ///     The maximum font scale.
    /// </summary>
    public int MaximumFontScale => MaxPageHeight;

    /// <summary>
    ///     Format the receipt.
    /// </summary>
    /// <param name="receipt">The receipt to format.</param>
    /// <returns>The formatted receipt as a list of Zpl print job text.</returns>
    public IEnumerable<PrintJob> Format(Receipt receipt)
    {
        // The font returned may be the shared static DefaultFont, and its scale is clamped in
        // place, so later receipts see the changed object.
        var font = this.GetValidFont(receipt);

        var zplCommandFactory = new ZplCommandFactory(Encoding.UTF8, font.Code, font.Scale);
        var lineHeight = receipt.LineHeight;
        var printDocument = new PrintDocument(zplCommandFactory, lineHeight, MaxPageHeight);
            
        foreach (var line in receipt.Lines)
        {
            // A carriage return is sent as text even when the text is empty, so it still takes up
            // a line. The checks run in order, and each line prints only its first matching part.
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
                // The bitmap is disposed at the end of this branch, so the document must be done
                // with it by the time AddHexModeBitmap returns.
                using var bitmap = this.bitmapFactory.FromByteArray(line.Logo);
                printDocument.AddHexModeBitmap(bitmap);
            }
            else if (line.Signature != null && line.Signature.Any())
            {
                // The signature bitmap is built with three times the line height; with the default
                // line height of 24 that would be 72.
                using var bitmap = this.bitmapFactory.FromByteArray(line.Signature, lineHeight * 3);
                printDocument.AddHexModeBitmap(bitmap);
            }
        }

        // Pages with no content are dropped, so an empty receipt yields no print jobs. The query
        // is lazy and only runs when the caller enumerates it.
        return printDocument.Pages.Where(p => p.HasContent).Select(p => p.ToPrintJob());
    }

    private PrinterFont GetValidFont(Receipt receipt)
    {
        var font = receipt.Font ?? DefaultFont;

        // Clamps the scale to between 10 and MaxPageHeight, which is 32000 here, so the upper
        // bound is set by page height rather than a font limit.
        font.ApplyMinimumAndMaximumScaleFor(this);
        return font;
    }
}
