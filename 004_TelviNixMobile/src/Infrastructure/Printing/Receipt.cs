/*
 * Collects a receipt as an ordered list of line records, each holding text, a logo, a signature or
 * a barcode, along with the code page, line height and font given at construction. The Add methods
 * append in call order. AsFormattedText joins the list into one string with newlines, turning each
 * non-text line into a brace-delimited placeholder token.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing
{
    public class BarcodeInfo
    {
        public string Text { get; set; }
        public string SymbologyCode { get; set; }
        public string ChecksumCode { get; set; }
        public int HeightInMm { get; set; }
        public int XPosition { get; set; }

    }

    public class PrintDocumentLineData
    {
        public string Text { get; set; }
        public byte[] Image { get; set; }
        public byte[] Logo { get; set; }
        public byte[] Signature { get; set; }
        public BarcodeInfo Barcode { get; set; }
        public bool IsCarriageReturn { get; set; }
    }

    public class Receipt
    {
        /// <summary>
        /// Every barcode added through AddBarcode gets these two fixed codes, and callers cannot
        /// pick others.
        /// </summary>
        private const string SymbologyCode = "9";
        private const string ChecksumCode = "3";

        public Receipt(int codePage, int lineHeight, PrinterFont font)
        {
            CodePage = codePage;
            LineHeight = lineHeight;
            Lines = new List<PrintDocumentLineData>();
            Font = font;
        }

        public int CodePage { get; set; }
        public int LineHeight { get; set; }

        public PrinterFont Font { get; set; }

        public IList<PrintDocumentLineData> Lines { get; }

        public void AddText(string text)
        {
            // When HasValue reports the text as absent, the entry is marked as a carriage return,
            // but its Text is still stored and formatted as is.
            Lines.Add(new PrintDocumentLineData { Text = text, IsCarriageReturn = !text.HasValue() });
        }

        public void AddLogo(byte[] bytes)
        {
            Lines.Add(new PrintDocumentLineData { Logo = bytes });
        }

        public void AddSignature(byte[] bytes)
        {
            Lines.Add(new PrintDocumentLineData { Signature = bytes });
        }

        public void AddBarcode(string text, int height, int xPosition)
        {
            Lines.Add(new PrintDocumentLineData
            {
                Barcode = new BarcodeInfo
                {
                    Text = text,
                    SymbologyCode = SymbologyCode,
                    ChecksumCode = ChecksumCode,
                    HeightInMm = height,
                    XPosition = xPosition,
                },
            });
        }

        /// <summary>
        /// Lines are formatted in insertion order and joined with the platform newline. string.Join
        /// writes a null line as an empty string, so a blank line still gets its separator.
        /// </summary>
        public string AsFormattedText() => string.Join(Environment.NewLine, Lines.Select(AsFormattedText).ToArray());

        /// <summary>
        /// Picks one rendering per line in a fixed priority: barcode, then logo, then signature,
        /// then plain text. A line with both a logo and text yields only the logo token.
        /// </summary>
        private static string AsFormattedText(PrintDocumentLineData lineData)
        {
            const string LogoPlaceholder = "{LOGO}";
            const string BarcodePlaceholder = "{{BARCODE::{0}::{1}::{2}}}";
            const string SignaturePlaceholder = "{SIGNATURE}";

            if (lineData.Barcode != null)
            {
                // Any positive XPosition gives R, and zero or a negative value gives L, so
                // XPosition 0 formats as L.
                var position = lineData.Barcode.XPosition > 0 ? "R" : "L";

                return BarcodePlaceholder.FormatUsing(lineData.Barcode.HeightInMm, lineData.Barcode.Text, position);
            }

            if (lineData.Logo != null)
            {
                return LogoPlaceholder;
            }

            if (lineData.Signature != null)
            {
                return SignaturePlaceholder;
            }

            return lineData.Text;
        }
    }
}
