/*
 * Turns a sequence of printable lines into printer command bytes, splits them into pages, and
 * makes one print job per page. CreateFor picks a command factory from the format's language and
 * feeds each line to AddLine. AddLine gets the current page, or a new one if the line does not
 * fit. It appends text, logo, barcode, QR code and signature commands, each placed relative to the
 * page's running height, and then advances that height. ToPrintJobs wraps each page body in a
 * preamble sized to the page height and a conclusion.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrintDocument
{
	private readonly IPrinterCommandFactory commandFactory;
	private readonly PrintDocumentFormat format;
	private readonly List<PrinterPage> pages = new();

	private PrintDocument(PrintDocumentFormat format, IPrinterCommandFactory commandFactory)
	{
		this.format = format;
		this.commandFactory = commandFactory;
	}

	public PrintJob[] ToPrintJobs() => pages.Select(ConvertPageToPrintJob).ToArray();

	private PrintJob ConvertPageToPrintJob(PrinterPage page)
	{
		// Divides by 203, rounds up and adds one, so a TotalHeight of 1000 gives ceil(4.93) + 1 =
		// 6.
		var heightInInches = (int)Math.Ceiling(page.TotalHeight / 203M) + 1; // a little extra for safety
		var preamble = commandFactory.CreatePreamble(page.TotalHeight);
		var conclusion = commandFactory.CreateConclusion();
		var allBytes = preamble.Concat(page.Body).Concat(conclusion).ToArray();
		// The job keeps a text form of the bytes, decoded with the format's encoding, alongside
		// the raw bytes.
		var asciiData = format.Encoding.GetString(allBytes);
		return new PrintJob(allBytes, asciiData, heightInInches);
	}

	public static PrintDocument CreateFor(PrintDocumentFormat format, IEnumerable<PrintableLine> lines)
	{
		// Any language other than Toshiba or Zebra throws before a document is built.
		IPrinterCommandFactory commandFactory = format.Language switch
		{
			PrinterLanguage.Toshiba => new TpclCommandFactory(format),
			PrinterLanguage.Zebra => new ZplCommandFactory(format),
			_ => throw new Exception($"Unexpected printer language: {format.Language}")
		};
		var document = new PrintDocument(format, commandFactory);
		foreach (var line in lines)
		{
			document.AddLine(line);
		}
		return document;
	}

	private void AddLine(PrintableLine line)
	{
		// The page is chosen before CurrentHeight is read, so the line's top is measured on the
		// page the line actually lands on.
		var page = GetPageWithRoomForContent(line.AdjustedHeight);
		var lineTop = page.CurrentHeight;
		var textCommand = commandFactory.CreateTextCommand(line.Text, lineTop);
		page.AddCommand(textCommand.Bytes);

		if (line.Logo != null)
		{
			var logo = line.Logo;
			var imageTop = lineTop + logo.TopMargin;
			var logoCommands = commandFactory.CreateHexModeBitmapCommands(
				logo.HexModeData, logo.Width, logo.Height, logo.AbsolutePositionX, imageTop);
			var logoBytes = logoCommands.SelectMany(c => c.Bytes).ToArray();
			page.AddCommand(logoBytes);
		}

		if (line.Barcode != null)
		{
			var barcode = line.Barcode;
			var barcodeTop = lineTop + barcode.TopMargin;
			var barcodeCommands = commandFactory.CreateBarcodeCommands(
				barcode.Text, barcode.Height, barcode.AbsolutePositionX, barcodeTop);
			var barcodeBytes = barcodeCommands.SelectMany(c => c.Bytes).ToArray();
			page.AddCommand(barcodeBytes);
		}

		if (line.QrCode != null)
		{
			var qrCode = line.QrCode;
			var qrCodeTop = lineTop + qrCode.TopMargin;
			var qrCodeCommands = commandFactory.CreateQrCodeCommands(
				qrCode.Text, qrCode.Size, qrCode.AbsolutePositionX, qrCodeTop);
			var qrCodeBytes = qrCodeCommands.SelectMany(c => c.Bytes).ToArray();
			page.AddCommand(qrCodeBytes);
		}

		foreach (var signature in line.Signatures)
		{
			var imageTop = lineTop + signature.TopMargin;
			var signatureCommands = commandFactory.CreateHexModeBitmapCommands(
				signature.HexModeData, signature.Width, signature.Height, signature.AbsolutePositionX, imageTop);
			var signatureBytes = signatureCommands.SelectMany(c => c.Bytes).ToArray();
			page.AddCommand(signatureBytes);
		}

		// The height advances only after all of the line's commands are added, so every element of
		// the line shares the same top.
		page.CurrentHeight += line.AdjustedHeight;
	}

	private PrinterPage GetPageWithRoomForContent(int contentHeight)
	{
		if (pages.None()) AddPrintPage();
		var page = pages.Last();
		if (page.HasRoomForContent(contentHeight))
		{
			return page;
		}

		// No second check is made, so a line taller than a fresh page still goes onto the new
		// page.
		AddPrintPage();
		page = pages.Last();
		return page;
	}

	private void AddPrintPage()
	{
		// New pages reserve three line heights at the top and three at the bottom; with a 24-dot
		// line that is 72 each.
		pages.Add(new PrinterPage(format.LineHeight * 3, format.LineHeight * 3, format.MaxPageHeight));
	}
}
