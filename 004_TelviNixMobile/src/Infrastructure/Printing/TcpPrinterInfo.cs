/*
 * Describes a printer reached over TCP: the address and port held by the base device info, plus a
 * settable printer language that print jobs are built for.
 */
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing
{
    public class TcpPrinterInfo : TcpDeviceInfo, IPrinterInfo
    {
        public TcpPrinterInfo(string ipAddress, int port, PrinterLanguage printerType) : base(ipAddress, port)
        {
            PrinterLanguage = printerType;
        }
        
        public PrinterLanguage PrinterLanguage { get; set; }
    }
}
