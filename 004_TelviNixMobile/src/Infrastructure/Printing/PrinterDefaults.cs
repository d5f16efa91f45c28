namespace TelviNix.Mobile.Infrastructure.Printing;

public static class PrinterDefaults
{
    // https://www.zebra.com/content/dam/zebra_new_ia/en-us/manuals/printers/common/programming/zpl-zbi2-pm-en.pdf
    public static class Zebra
    {
        /// <summary>
        /// At 8 dots/mm, 24 dots gives a 3 mm line.
        /// </summary>
        public const int LineHeightInDots = 24;
        public static PrinterFont Font => new() { Code = "D", Scale = 18, PrinterType = PrinterLanguage.Zebra };
    }

    // If no printer font is specified for MPT-II printers in a custom asset info's printer template, then the MPT-II's default font is used, which seems to be Sans Serif
    // 431 sizes don't translate 1:1 to Zebra 203 sizes. 200dpi = 8 dots/mm, but MPT-II's font heights are in decimillimeters (1 decimillimeter = 0.1 mm = 0.8 dots). MPTII fonts specified
    // below should be adjusted so that printed results are around 25 - 27 dots.  This is assuming that LineHeightInDecimillimeters is at least 33.
    public static class Toshiba
    {
        /// <summary>
        /// 40 decimillimeters is 4 mm, about 32 dots at 8 dots/mm, which meets the 33 dm minimum
        /// assumed above.
        /// </summary>
        public const int LineHeightInDecimillimeters = 40; // Default MPT-II font = 33dm

        // enough for 2 lines and 1 line of space for separator + 3 lines of barcode + 4 lines of space for separator + 1 holder address line + 2 lines cut-off to account for differing tags char lengths
        public static PrintImageSettings ImageSettings =>
            new() { HeightConversionFactor = 1.25m, AdditionalBottomMargin = 20 };

        /// <summary>
        /// A shared field, not a property that returns a new instance like the others, so any
        /// change to it reaches every caller.
        /// </summary>
        public static PrinterFont Font = new() { Code = "Q", Scale = 5, PrinterType = PrinterLanguage.Toshiba };
    }
}
