/*
 * Image settings whose height factor defaults to one and whose extra bottom margin defaults to
 * zero.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrintImageSettings
{
	public decimal HeightConversionFactor { get; set; } = decimal.One;
	public int AdditionalBottomMargin { get; set; }

	public static PrintImageSettings Default() => new PrintImageSettings();
}
