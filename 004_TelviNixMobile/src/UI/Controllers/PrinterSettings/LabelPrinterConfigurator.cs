/*
 * Lets the user choose the label printer by entering a TCP address in a modal view, and stores
 * that choice in preferences. The modal starts from the saved label printer. Cancelling returns a
 * canceled selection and leaves preferences unchanged; otherwise the entered address and port are
 * saved as a Zebra-language printer.
 */
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure;
namespace TelviNix.Mobile.UI.Controllers.PrinterSettings
{
    public class LabelPrinterConfigurator : IPrinterConfigurator<TcpPrinterInfo>
    {
        IAdapter adapter;
        readonly INavigationProvider navigationProvider;
        readonly IPreferencesManager preferencesManager;

        public LabelPrinterConfigurator(IAdapter adapter)
        {
            this.adapter = adapter;
            navigationProvider = IoC.Resolve<INavigationProvider>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        public PrintJobType PrintJobType => PrintJobType.Label;

        public IPrinterInfo SelectedPrinter => preferencesManager.LabelPrinter;

        public async Task<PrinterSelection<TcpPrinterInfo>> SelectPrinter()
        {
            var device = await navigationProvider.ShowModalAsync<TcpDeviceInfo>(adapter, MobileViews.CollectTcpDeviceAddress, new CollectTcpDeviceInfoOptions
            {
                InitialDevice = preferencesManager.LabelPrinter,
                Title = LocalizableStrings.TitleEnterLabelPrinterAddress
            });

            // A null device means the modal was dismissed without an address, so nothing is saved.
            if (device == null)
            {
                return PrinterSelection<TcpPrinterInfo>.Canceled();
            }

            await preferencesManager.SetLabelPrinterAsync(new TcpPrinterInfo(device.IpAddress, device.Port, PrinterLanguage.Zebra));
            // Returns the value read back from preferences after saving, not the object just
            // built.
            return new PrinterSelection<TcpPrinterInfo>(preferencesManager.LabelPrinter);
        }

        /// <summary>
        /// Simulation comes from the stored preference, not from the selected device.
        /// </summary>
        public bool IsSimulated => preferencesManager.SimulateLabelPrinter;
    }
}
