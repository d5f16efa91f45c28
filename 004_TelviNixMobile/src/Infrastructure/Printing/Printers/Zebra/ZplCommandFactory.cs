using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra
{
  public class ZplCommandFactory : IPrinterCommandFactory
  {
    private readonly Encoding encoding;
    private readonly String fontCode;
    private readonly Int32 fontHeight;

    /// <summary>
    /// A missing format falls back to the Zebra default font and UTF-8.
    /// </summary>
    public ZplCommandFactory(PrintDocumentFormat format)
    {
      var font = format?.Font ?? PrinterDefaults.Zebra.Font;
      this.fontCode = font.Code;
      // The font height is clamped to 10..32000 dots.
      this.fontHeight = font.Scale.ApplyMinimumAndMaximum(10, 32000);
      this.encoding = format?.Encoding ?? Encoding.UTF8;
    }

    private PrinterCommand GetEncodedCommand(String commandText)
    {
      return new PrinterCommand(this.encoding.GetBytes(commandText));
    }

    public PrinterCommand CreateTextCommand(String text, Int32 yPosition)
    {
      var xPositionString = 0.ToString(CultureInfo.InvariantCulture);
      var ypositionString = yPosition.ToString(CultureInfo.InvariantCulture);

      // Text always starts at x = 0; trailing whitespace is trimmed.
      var commandText = "^FO{0},{1}^FD{2}^FS\r\n".FormatUsing(xPositionString, ypositionString, text.TrimEnd());
      return this.GetEncodedCommand(commandText);
    }

    public IEnumerable<PrinterCommand> CreateBarcodeCommands(String text, Int32 heightInDots, Int32 xPosition, Int32 yPosition)
    {
      var xPositionString = xPosition.ToString(CultureInfo.InvariantCulture);
      var ypositionString = yPosition.ToString(CultureInfo.InvariantCulture);
      
      // Code 128 barcode with no human-readable line; height is in dots.
      var commandText = "^FO{0},{1}^BCN,{2},N,N,N^FD{3}^FS\r\n".FormatUsing(xPositionString, ypositionString, heightInDots, text);
      
      return [this.GetEncodedCommand(commandText)];
    }

    public IEnumerable<PrinterCommand> CreateQrCodeCommands(String text, Int32 size, Int32 xPosition, Int32 yPosition)
    {
      var xPositionString = xPosition.ToString(CultureInfo.InvariantCulture);
      var ypositionString = yPosition.ToString(CultureInfo.InvariantCulture);
      // QR magnification is clamped to 1..10.
      var magnificationString = size.ApplyMinimumAndMaximum(1, 10).ToString(CultureInfo.InvariantCulture);

      var commandText = "^FO{0},{1}^BQN,2,{2},M^FDMA,{3}^FS\r\n".FormatUsing(xPositionString, ypositionString, magnificationString, text);
      return [this.GetEncodedCommand(commandText)];
    }

    public IEnumerable<PrinterCommand> CreateHexModeBitmapCommands(Byte[] hexModeData, Int32 width, Int32 height, Int32 xPosition, Int32 yPosition)
    {
      var xPositionString = xPosition.ToString(CultureInfo.InvariantCulture);
      var ypositionString = yPosition.ToString(CultureInfo.InvariantCulture);

      // Rows are padded to whole bytes: width 20 gives (20 + 7) / 8 = 3 bytes per row.
      var widthInBytes = (Int32)Math.Floor(((Decimal)(width + 7)) / 8);
      
      var command = new List<Byte>();
      // The byte count is written twice because ^GFA takes both total and field byte counts; the
      // data is then sent as hex text.
      command.AddRange(encoding.GetBytes("^FO{0},{1}^GFA,{2},{2},{3},".FormatUsing(xPositionString, ypositionString, hexModeData.Length, widthInBytes)));
      command.AddRange(encoding.GetBytes(hexModeData.ToHex()));
      command.AddRange(encoding.GetBytes("^FS\r\n"));

      return [new PrinterCommand(command.ToArray())];
    }

    public Byte[] CreatePreamble(Int32 totalDocumentHeight)
    {
      var preamble = IsZebraDriveFile(this.fontCode) ? this.CreatePreambleForDownloadedFont(totalDocumentHeight) : this.CreatePreambleForBuiltInFont(totalDocumentHeight);
      return encoding.GetBytes(preamble);
    }

    // ^CW is Zebra Zpl command to use .FNT fonts, and they are always downloaded as "Z:<fileName>.FNT" on the printer
    // We can also use any <font>:<fileName>.FNT, but we lose control of the output font height this way.
    // Also valid to use E: or R: (same), with an appropriate path that will be copied during a font update.
    public static Boolean IsZebraDriveFile(String fontCode)
    {
      if (String.IsNullOrEmpty(fontCode))
        return false;

      var indexOfColon = fontCode.IndexOf(':');
      var indexOfDot = fontCode.IndexOf('.');
      return indexOfColon > 0 || indexOfDot > 0;
    }

    private String CreatePreambleForBuiltInFont(Int32 totalDocumentHeight)
    {
      // ^CI28 selects UTF-8 so encoded text prints as the characters intended.
      return $"^XA^LL{totalDocumentHeight}^CI28^CF{this.fontCode},{this.fontHeight}\r\n";
    }
    
    private String CreatePreambleForDownloadedFont(Int32 totalDocumentHeight)
    {
      //Map the ZPL "Z" drive path to the given path
      var preamble = "^XA^CWZ,{0}^FS^XZ\r\n".FormatUsing(this.fontCode);

      //Call "Z" instead of the fontPath (we cannot use the Z: prefix with the total path) -- the printer map is ABCDEF:, replaced by Z:
      preamble += "^XA^LL{0}^CI28^CFZ,{1}\r\n".FormatUsing(totalDocumentHeight, this.fontHeight);

      return preamble;
    }

    public Byte[] CreateConclusion()
    {
      return this.encoding.GetBytes("^XZ");
    }
  }
}
