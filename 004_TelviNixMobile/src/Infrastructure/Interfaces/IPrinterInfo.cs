/*
 * A remote device that is also a printer, identified by its command language.
 */
using TelviNix.Mobile.Infrastructure.Printing;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPrinterInfo : IRemoteDevice
{
    PrinterLanguage PrinterLanguage { get; }
}
