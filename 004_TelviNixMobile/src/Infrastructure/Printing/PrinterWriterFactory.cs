/*
 * Picks the writer for a printer language over a given connection; Toshiba gets the TPCL writer
 * and every other value falls back to the ZPL writer.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrinterWriterFactory
{
	public static IPrinterWriter CreateWriter(PrinterLanguage printerType, IDeviceConnection connection) =>
		printerType switch
		{
			PrinterLanguage.Toshiba => new TpclPrinterWriter(connection),
			_ => new ZplPrinterWriter(connection)
		};
}
