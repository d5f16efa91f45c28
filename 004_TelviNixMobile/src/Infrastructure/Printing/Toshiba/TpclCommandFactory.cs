/*
 * Builds the byte commands for a Toshiba TPCL label printer: text lines, barcodes, bitmaps, and
 * the fixed bytes that open and close a job. The constructor fixes the font code, character size
 * and encoding once, and every command is encoded with that encoding. Integer arguments are
 * zero-padded to fixed-width fields with ToString.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Toshiba
{
	public class TpclCommandFactory : IPrinterCommandFactory
	{
		private const string BarcodeSymbologyCode = "9";
		private const string BarcodeChecksumCode = "3";

		private readonly string fontCode;
		private readonly int fontHeight;
		private readonly System.Text.Encoding encoding;

		public TpclCommandFactory(PrintDocumentFormat format)
		{
			// A null format, or a format without a font, falls back to the Toshiba default font.
			var printerFont = format?.Font ?? PrinterDefaults.Toshiba.Font;
			fontCode = printerFont.Code;
			// The result is written with the "00" format in CreateTextCommand and used for both
			// character width and height.
			fontHeight = printerFont.Scale.ApplyMinimumAndMaximum(5, 95);
				
			encoding = format?.Encoding ?? System.Text.Encoding.Default;
		}

		public PrinterCommand CreateTextCommand(string text, int yPosition)
		{
			// Text always starts at x = 0. With yPosition 120, font height 24 and text "ABC  ",
			// the fields are "0000", "0120", "24", "24" and "ABC", since trailing spaces are
			// trimmed.
			var xPosition = 0.ToString("0000");
			var yPosString = yPosition.ToString("0000");
			var widthString = fontHeight.ToString("00");
			var heightString = fontHeight.ToString("00");
			var commandText = text.TrimEnd();
			var commandString = "{{PC000;{0},{1},{2},{3},{4},00,B={5}|}}\r\n"
				.FormatUsing(xPosition, yPosString, widthString, heightString, fontCode, commandText);
			return new PrinterCommand(encoding.GetBytes(commandString));
		}

		public IEnumerable<PrinterCommand> CreateBarcodeCommands(string text, int heightInDecimillimeters, int xPosition, int yPosition)
		{
			// Both commands use format id "01": the first sets position and height under that id
			// and the second prints the data with it, so they must be sent in this order.
			var setBarcodeFormat = CreateSetBarcodeFormatCommand("01", heightInDecimillimeters, xPosition, yPosition);
			var printBarcode = CreatePrintBarcodeCommand("01", text);
			return new[] { setBarcodeFormat, printBarcode };
		}

		private PrinterCommand CreateSetBarcodeFormatCommand(string barcodeFormatId, int heightInDecimillimeters, int xPosition, int yPosition)
		{
			var xPositionString = xPosition.ToString("0000");
			var yPositionString = yPosition.ToString("0000");
			// A height of 150 becomes "0150".
			var heightInDecimillimetersString = heightInDecimillimeters.ToString("0000");
			const string modulusString = "03";
			const string narrowBarHeightString = "0";
			var commandString = "{{XB{0};{1},{2},{3},{4},{5},{6},{7}|}}\r\n"
				.FormatUsing(barcodeFormatId, xPositionString, yPositionString, BarcodeSymbologyCode, BarcodeChecksumCode, modulusString, narrowBarHeightString, heightInDecimillimetersString);
			return new PrinterCommand(encoding.GetBytes(commandString));
		}

		private PrinterCommand CreatePrintBarcodeCommand(string barcodeFormatId, string text)
		{
			var commandString = "{{RB{0};{1}|}}\r\n".FormatUsing(barcodeFormatId, text);
			return new PrinterCommand(encoding.GetBytes(commandString));
		}

		public IEnumerable<PrinterCommand> CreateHexModeBitmapCommands(
			byte[] hexModeData, int width, int height, int xPosition, int yPosition)
		{
			var xPositionString = xPosition.ToString("0000");
			var yPositionString = yPosition.ToString("0000");
			var heightString = height.ToString("0000");
			var widthString = width.ToString("0000");
			
			var data = new List<byte>();
			// The interpolated string's doubled braces become one literal brace. Only this header
			// and the trailer are encoded; hexModeData is copied byte for byte between them.
			data.AddRange(encoding.GetBytes($"{{SG;{xPositionString},{yPositionString},{widthString},{heightString},1,"));
			data.AddRange(hexModeData);
			data.AddRange(encoding.GetBytes("|}"));
			return new[] { new PrinterCommand(data.ToArray()) };
		}

		public byte[] CreatePreamble(int totalDocumentHeight)
		{
			var totalDocumentHeightString = totalDocumentHeight.ToString("0000");
			// The height fills both {0} slots, so 800 gives "{D0800,1040,0800|}".
			var backfeed = "{{D{0},1040,{0}|}}"
				.FormatUsing(totalDocumentHeightString);

			var preamble = "TEC BARCODE PRINTER JOB START" +
						   "<xpml><page quantity='0' pitch='120.1 mm'></xpml>" + backfeed +
						   "<xpml></page></xpml>" +
						   "<xpml><page quantity='1' pitch='120.1 mm'></xpml>" + 
						   "{C|}";

			return encoding.GetBytes(preamble);
		}

		/// <summary>
		/// Takes no parameters, so every job ends with the same bytes in the factory's encoding.
		/// </summary>
		public byte[] CreateConclusion()
		{
			var conclusion = "{XS;I,0001,0000C1011|}" +
					"TEC BARCODE PRINTER PAGE END" +
					"<xpml></page></xpml>" +
					"TEC BARCODE PRINTER JOB END" +
					"<xpml><end/></xpml>=";
			return encoding.GetBytes(conclusion);
		}
	}
}
