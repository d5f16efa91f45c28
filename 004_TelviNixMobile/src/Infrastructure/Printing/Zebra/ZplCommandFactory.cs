/*
 * Turns print elements into ZPL command bytes for Zebra printers, encoded with the document
 * format's encoding or UTF-8. CreatePreamble opens the label and sets the default font. The text,
 * barcode and bitmap commands place fields inside that label, and the ^XZ from CreateConclusion
 * closes it, so callers emit them in that order.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Zebra
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Extensions;

    public class ZplCommandFactory : IPrinterCommandFactory
    {
        private readonly Encoding encoding;

        private readonly string fontCode;
        private readonly int fontHeight;

        public ZplCommandFactory(PrintDocumentFormat format)
        {
            var actualFont = format?.Font ?? PrinterDefaults.Zebra.Font;

            this.fontCode = actualFont.Code;
            // The font scale is kept within 10 to 32000 through ApplyMinimumAndMaximum before it
            // becomes the default font height.
            this.fontHeight = actualFont.Scale.ApplyMinimumAndMaximum(10, 32000);

            this.encoding = format?.Encoding ?? Encoding.UTF8;
        }

        private PrinterCommand GetEncodedCommand(string commandText)
        {
            var dataBytes = this.encoding.GetBytes(commandText);
            return new PrinterCommand(dataBytes);
        }

        public PrinterCommand CreateTextCommand(string text, int yPosition)
        {
            string firstArgument = 0.ToString(CultureInfo.InvariantCulture);
            string secondArgument = yPosition.ToString(CultureInfo.InvariantCulture);
            // Text always starts at x 0, and trailing whitespace is trimmed before the text goes
            // into the ^FD field data.
            var commandText = "^FO{0},{1}^FD{2}^FS\r\n".FormatUsing(firstArgument, secondArgument, text.TrimEnd());
            return GetEncodedCommand(commandText);
        }

        public IEnumerable<PrinterCommand> CreateBarcodeCommands(string text, int heightInDots, int xPosition, int yPosition)
        {
            string firstArgument = xPosition.ToString(CultureInfo.InvariantCulture);
            string secondArgument = yPosition.ToString(CultureInfo.InvariantCulture);
            // ^BC draws a Code 128 barcode at normal orientation and the given height. The three N
            // flags turn off the interpretation line, its placement above the code, and the check
            // digit.
            string commandText = "^FO{0},{1}^BCN,{2},N,N,N^FD{3}^FS\r\n".FormatUsing(firstArgument, secondArgument, heightInDots, text);

            return [GetEncodedCommand(commandText)];
        }

        public IEnumerable<PrinterCommand> CreateHexModeBitmapCommands(byte[] hexModeData, int width, int height, int xPosition, int yPosition)
        {
            var firstArgument = xPosition.ToString(CultureInfo.InvariantCulture);
            var secondArgument = yPosition.ToString(CultureInfo.InvariantCulture);
            // Rounds the width up to whole bytes at one bit per dot: width 100 gives 107 / 8 =
            // 13.375, which is floored to 13.
            var bytesPerRow = (int)System.Math.Floor((width + 7) / 8m);

            var commandBytes = new List<byte>();
            // ^GFA takes the total byte count twice, then the bytes per row, and the data follows
            // as hex text.
            commandBytes.AddRange(this.encoding.GetBytes("^FO{0},{1}^GFA,{2},{2},{3},".FormatUsing(firstArgument, secondArgument, hexModeData.Length, bytesPerRow)));
            commandBytes.AddRange(this.encoding.GetBytes(hexModeData.ToHex()));
            commandBytes.AddRange(this.encoding.GetBytes("^FS\r\n"));

            return [new PrinterCommand(commandBytes.ToArray())];
        }

        public byte[] CreatePreamble(int totalDocumentHeight)
        {
            int firstArgument = totalDocumentHeight;

            // A separate format first maps the configured font to identifier Z. The second ^XA
            // sets the label length, UTF-8 (^CI28) and Z at fontHeight as the default font, and it
            // stays open for the commands that follow.
            var initializePrinterCommand = "^XA^CWZ,{0}^FS^XZ\r\n".FormatUsing(this.fontCode);
            var startZplDocumentCommand = "^XA^LL{0}^CI28^CFZ,{1}\r\n".FormatUsing(firstArgument, this.fontHeight);

            return this.encoding.GetBytes(initializePrinterCommand + startZplDocumentCommand);
        }

        public byte[] CreateConclusion()
        {
            return this.encoding.GetBytes("^XZ");
        }
    }
}
