/*
 * Maps a printer language to a receipt formatter and returns a new instance on each call.
 */
using TelviNix.Mobile.Infrastructure.Printing.Toshiba;
using TelviNix.Mobile.Infrastructure.Printing.Zebra;

using ReceiptPrinting = TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class ReceiptFormatterFactory
{
    public static ReceiptPrinting.IReceiptFormatter CreateFormatter(PrinterLanguage printerType)
    {
        ReceiptPrinting.IReceiptFormatter formatter;

        // Only Tpcl is matched explicitly, so every other language value falls through to the ZPL
        // formatter instead of failing.
        switch (printerType)
        {
            case PrinterLanguage.Tpcl:
                formatter = new TpclReceiptFormatter();
                break;

            default:
                formatter = new ZplReceiptFormatter();
                break;
        }

        return formatter;
    }
}
