/*
 * Non-generic view of a printer configurator: its print job type, selected printer, simulation
 * flag and an asynchronous printer selection that returns a bool.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers.PrinterSettings
{
    public interface IPrinterConfigurator
    {
        PrintJobType PrintJobType { get; }
        IPrinterInfo SelectedPrinter { get; }
        Task<bool> SelectPrinter();
        bool IsSimulated { get; }
    }
}
