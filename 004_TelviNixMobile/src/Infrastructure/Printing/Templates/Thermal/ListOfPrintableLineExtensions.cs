/*
 * Turns laid-out printable lines into a plain-text receipt, joining one output line per
 * PrintableLine with the platform newline. Each line keeps its text and then gets markers appended
 * in a fixed order (barcode, QR code, logo, then signatures), so graphics still show in text form.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public static class ListOfPrintableLineExtensions
{
	private const string LogoPlaceholder = "{LOGO}";
	private const string BarcodePlaceholder = "{{BARCODE::{0}::{1}::{2}}}";
	private const string QrCodePlaceholder = "{{QRCODE::{0}::{1}::{2}}}";
	private const string SignaturePlaceholder = "{SIGNATURE}";

	public static string ToTextOnlyReceipt(this List<PrintableLine> lines) =>
		string.Join(Environment.NewLine, lines.Select(AsString).ToArray());

	private static string AsString(PrintableLine line)
	{
		var currentLine = line.Text;

		if (line.Barcode is not null)
		{
			// Any positive X offset counts as right-aligned, so 0 gives L and 12 gives R.
			var textAlign = line.Barcode.AbsolutePositionX > 0 ? "R" : "L";
			currentLine += BarcodePlaceholder.FormatUsing(line.Barcode.Height, line.Barcode.Text, textAlign);
		}

		if (line.QrCode is not null)
		{
			var textAlign = line.QrCode.AbsolutePositionX > 0 ? "R" : "L";
			currentLine += QrCodePlaceholder.FormatUsing(line.QrCode.Size, line.QrCode.Text, textAlign);
		}

		if (line.Logo is not null)
		{
			currentLine += line.Logo.TextOnlyPlaceholder;
		}

		return line.Signatures.Aggregate(currentLine, (current, sig) => current + sig.TextOnlyPlaceholder);
	}
}
