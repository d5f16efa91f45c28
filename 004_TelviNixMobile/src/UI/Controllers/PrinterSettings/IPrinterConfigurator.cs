/*
 * Printer selection for one print job type: exposes the selected printer and whether printing is
 * simulated, and asynchronously selects a printer of type T.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers.PrinterSettings
{
    public interface IPrinterConfigurator<T>
        where T : IPrinterInfo
    {
        PrintJobType PrintJobType { get; }
        IPrinterInfo SelectedPrinter { get; }
        Task<PrinterSelection<T>> SelectPrinter();
        bool IsSimulated { get; }
    }
}
