/*
 * Describes a logo or signature image with its data, position, size and the vertical space it
 * needs.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class PrintableImage
{
    public byte[]? HexModeData { get; set; }
    public int AbsolutePositionX { get; set; }
    public int Height { get; set; }
    public int Width { get; set; }
    public int BottomMargin { get; set; }
    public int TopMargin { get; set; }
    public int TotalHeight => AdjustedHeight + BottomMargin + TopMargin;
    /// <summary>
    /// Rounds up after scaling: Height 45 at factor 0.5 gives 22.5, so 23.
    /// </summary>
    private int AdjustedHeight => (int)Math.Ceiling(Height * HeightConversionFactor);
    public string TextOnlyPlaceholder { get; set; } = null!;
    public decimal HeightConversionFactor { get; set; } = 1m;
}
