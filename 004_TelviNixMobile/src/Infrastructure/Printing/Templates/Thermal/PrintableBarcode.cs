/*
 * Describes a barcode to print, with its text, horizontal offset and vertical space.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class PrintableBarcode
{
    public string Text { get; set; } = null!;
    public int AbsolutePositionX { get; set; }
    public int Height { get; set; }
    public int TopMargin { get; set; } = 0;
    public int BottomMargin { get; set; } = 0;
    /// <summary>
    /// For example, 50 + 5 + 5 = 60.
    /// </summary>
    public int TotalHeight => Height + TopMargin + BottomMargin;
}
