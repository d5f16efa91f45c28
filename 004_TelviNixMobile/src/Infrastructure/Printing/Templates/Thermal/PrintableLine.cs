/*
 * Represents one laid-out output line: text plus an optional logo, barcode, QR code and
 * signatures. Its height is the tallest of the text line height and each graphic, less the space
 * taken back by reverse line feeds, then expressed in whole text lines.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class PrintableLine
{
    public string Text { get; set; } = string.Empty;
    public bool SendNewPageBeforeContent { get; set; } = false;
    public PrintableImage? Logo { get; set; }
    public PrintableBarcode? Barcode { get; set; } = null!;
    public PrintableQrCode? QrCode { get; set; } = null!;
    public List<PrintableImage> Signatures { get; set; } = [];

    public PrintableLine()
    {
    }

    public PrintableLine(int lineHeight)
    {
        LineHeight = lineHeight;
    }

    [JsonIgnore]
    public bool IsTextOnlyLine => Signatures!.None() && Logo is null && Barcode is null && QrCode is null;
    public int LineHeight { get; set; }
    public int ReverseLineFeeds { get; set; }

    /// <summary>
    /// For example, content 100, LineHeight 24 and one reverse feed give 76 / 24, which rounds up
    /// to 4 lines.
    /// </summary>
    [JsonIgnore]
    public int AdjustedHeightInLines => (int)Math.Ceiling(AdjustedHeight / (decimal)LineHeight);

    [JsonIgnore]
    public int AdjustedHeight => ContentHeight - ReverseLineFeedHeight;

    [JsonIgnore]
    public int ContentHeight => new[] { LineHeight, Logo?.TotalHeight ?? 0, Barcode?.TotalHeight ?? 0, QrCode?.TotalHeight ?? 0, TallestSignatureHeight }.Max();

    [JsonIgnore]
    public int ReverseLineFeedHeight => ReverseLineFeeds * LineHeight;

    [JsonIgnore]
    private int TallestSignatureHeight => Signatures.None() switch
    {
        true => 0,
        false => Signatures!.Max(image => image.TotalHeight)
    };

    /// <summary>
    /// This is a shallow copy, so the clone shares the same Signatures list and graphic objects.
    /// </summary>
    public PrintableLine Clone()
    {
        return (PrintableLine)MemberwiseClone();
    }
}
