/*
 * Builds Toshiba TPCL command bytes for text, barcodes, QR codes and bitmaps, plus a fixed job
 * preamble and conclusion, all encoded with one encoding. Font code, font height and encoding are
 * fixed at construction from the PrintDocumentFormat. They fall back to
 * PrinterDefaults.Toshiba.Font and Encoding.Default when the format or its font or encoding is
 * null. Positions and sizes are zero-padded to fixed widths, so a y position of 120 is sent as
 * "0120".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba
{
  public class TpclCommandFactory : IPrinterCommandFactory
  {
    /// <summary>
    /// These codes are sent unchanged in every barcode format command that
    /// CreateSetBarcodeFormatCommand builds.
    /// </summary>
    private const String BarcodeSymbologyCode = "9";
    private const String BarcodeChecksumCode = "3";
    private readonly String fontCode;
    private readonly Int32 fontHeight;
    private readonly System.Text.Encoding encoding;

    public TpclCommandFactory(PrintDocumentFormat format)
    {
      var font = format?.Font ?? PrinterDefaults.Toshiba.Font;
      this.fontCode = font.Code;
      // The font scale goes through ApplyMinimumAndMaximum with 5 and 95 and is later written with
      // the "00" format, so a scale of 7 is sent as "07".
      this.fontHeight = font.Scale.ApplyMinimumAndMaximum(5, 95);
      this.encoding =  format?.Encoding ?? System.Text.Encoding.Default;
    }

    public PrinterCommand CreateTextCommand(String text, Int32 yPosition)
    {
      // Text always starts at x = 0, and only the vertical position varies per line.
      var xPosition = 0.ToString("0000");
      var ypositionString = yPosition.ToString("0000");
      // The same font height is used for both character height and width, so text is scaled
      // equally in both directions.
      var charHeight = this.fontHeight.ToString("00");
      var charWidth = this.fontHeight.ToString("00");
      // Trailing whitespace is trimmed before the text is placed after "B=". A null text throws
      // here.
      var textToPrint = text.TrimEnd();
      var printTextString = "{{PC000;{0},{1},{2},{3},{4},00,B={5}|}}\r\n".FormatUsing(xPosition, ypositionString, charHeight, charWidth, fontCode, textToPrint);

      return new PrinterCommand(this.encoding.GetBytes(printTextString));
    }

    public IEnumerable<PrinterCommand> CreateBarcodeCommands(String text, Int32 heightInDecimillimeters, Int32 xPosition, Int32 yPosition)
    {
      // Both commands share format id "01". The first defines the barcode layout under that id and
      // the second prints the text with it, so they are returned in that order.
      var barcodeFormatId = "01";

      var setBarcodeFormatCommand = this.CreateSetBarcodeFormatCommand(barcodeFormatId, heightInDecimillimeters, xPosition, yPosition);
      var printBarcodeCommand = this.CreatePrintBarcodeCommand(barcodeFormatId, text);

      return [setBarcodeFormatCommand, printBarcodeCommand];
    }

    private PrinterCommand CreateSetBarcodeFormatCommand(String barcodeFormatId, Int32 heightInDecimillimeters, Int32 xPosition, Int32 yPosition)
    {
      var xPositionString = xPosition.ToString("0000");
      var yPositionString = yPosition.ToString("0000");
      // The height is written with four digits, so 150 becomes "0150".
      var heightString = heightInDecimillimeters.ToString("0000");
      var barcodeParameters = "{0};{1},{2},{3},{4},{5},0,{6}".FormatUsing(barcodeFormatId, xPositionString, yPositionString, BarcodeSymbologyCode, BarcodeChecksumCode, "03", heightString);

      var setBarcodeFormatString = "{{XB{0}|}}\r\n".FormatUsing(barcodeParameters);
      return new PrinterCommand(this.encoding.GetBytes(setBarcodeFormatString));
    }

    private PrinterCommand CreatePrintBarcodeCommand(String barcodeFormatId, String text)
    {
      var printBarcodeString = "{{RB{0};{1}|}}\r\n".FormatUsing(barcodeFormatId, text);
      return new PrinterCommand(this.encoding.GetBytes(printBarcodeString));
    }

    public IEnumerable<PrinterCommand> CreateQrCodeCommands(String text, Int32 size, Int32 xPosition, Int32 yPosition)
    {
      // QR codes use id "02", distinct from the barcode id "01", and follow the same
      // define-then-print pair.
      var qrCodeFormatId = "02";
      // size goes through ApplyMinimumAndMaximum with 1 and 16 and is written with two digits, so
      // 5 becomes "05".
      var magnificationString = size.ApplyMinimumAndMaximum(1, 16).ToString("00");
      var xPositionString = xPosition.ToString("0000");
      var yPositionString = yPosition.ToString("0000");
      var setQrCodeCommandText = $"{{XB{qrCodeFormatId};{xPositionString},{yPositionString},T,M,{magnificationString},A,0,M2|}}\r\n";
      var command1 = new PrinterCommand(this.encoding.GetBytes(setQrCodeCommandText));
      
      var printQrCodeCommandText = $"{{RB{qrCodeFormatId};{text}|}}\r\n";
      var command2 = new PrinterCommand(this.encoding.GetBytes(printQrCodeCommandText));

      return [command1, command2];
    }

    public IEnumerable<PrinterCommand> CreateHexModeBitmapCommands(Byte[] hexModeData, Int32 width, Int32 height, Int32 xPosition, Int32 yPosition)
    {
      var xPositionString = xPosition.ToString("0000");
      var yPositionString = yPosition.ToString("0000");
      var heightString = height.ToString("0000");
      var widthString = width.ToString("0000");

      // The bitmap bytes are copied without re-encoding between the encoded header and the "|}"
      // terminator, forming one single command.
      var bytes = new List<Byte>();
      
      bytes.AddRange(this.encoding.GetBytes($"{{SG;{xPositionString},{yPositionString},{widthString},{heightString},1,"));
      bytes.AddRange(hexModeData);
      bytes.AddRange(this.encoding.GetBytes("|}"));

      return new[] { new PrinterCommand(bytes.ToArray()) };
    }

    public Byte[] CreatePreamble(Int32 totalDocumentHeight)
    {
      // The height appears twice in the page-length command, so 800 gives "0800" in both places.
      // The total document height must therefore be known when the preamble is built.
      var totalDocumentHeightString = String.Format("{0:0000}", totalDocumentHeight);
      var pageLengthCommand = "{{D{0},1040,{0}|}}".FormatUsing(totalDocumentHeightString);
      var preamble = "TEC BARCODE PRINTER JOB START<xpml><page quantity='0' pitch='120.1 mm'></xpml>" + pageLengthCommand + "<xpml></page></xpml><xpml><page quantity='1' pitch='120.1 mm'></xpml>{C|}";
      
      return this.encoding.GetBytes(preamble);
    }

    public Byte[] CreateConclusion()
    {
      // A fixed trailer whose bytes never depend on the document content.
      return this.encoding.GetBytes("{XS;I,0001,0000C1011|}TEC BARCODE PRINTER PAGE END<xpml></page></xpml>TEC BARCODE PRINTER JOB END<xpml><end/></xpml>=");
    }
  }
}
