/*
 * Describes a QR code to print.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class PrintableQrCode
{
	public string? Text { get; set; }
	public int AbsolutePositionX { get; set; }
	public int Size { get; set; }
	public int TopMargin { get; set; } = 0;
	public int BottomMargin { get; set; } = 0;
	/// <summary>
	/// Size 2 with no margins gives 2 * 80 = 160.
	/// </summary>
	public int TotalHeight => Size * 80 + TopMargin + BottomMargin;
}
