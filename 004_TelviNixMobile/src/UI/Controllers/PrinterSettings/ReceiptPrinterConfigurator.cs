/*
 * Lets the user pick the receipt printer through the Bluetooth printer resolver and saves the
 * choice in preferences. A null pick returns a canceled selection without saving; otherwise the
 * saved printer is returned as given.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure;
namespace TelviNix.Mobile.UI.Controllers.PrinterSettings
{
    public class ReceiptPrinterConfigurator : IPrinterConfigurator<BluetoothPrinterInfo>
    {
        readonly IPreferencesManager preferencesManager;
        readonly BluetoothPrinterResolver bluetoothPrinterResolver;
        readonly IAdapter adapter;

        public ReceiptPrinterConfigurator(IAdapter adapter)
        {
            this.adapter = adapter;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            bluetoothPrinterResolver = IoC.Resolve<BluetoothPrinterResolver>();
        }

        public PrintJobType PrintJobType => PrintJobType.Receipt;

        public IPrinterInfo SelectedPrinter => preferencesManager.ReceiptPrinter;

        public async Task<PrinterSelection<BluetoothPrinterInfo>> SelectPrinter()
        {
            var printer = await bluetoothPrinterResolver.SelectPrinter(adapter);
            if (printer == null)
            {
                return PrinterSelection<BluetoothPrinterInfo>.Canceled();
            }

            // Saved before returning, so SelectedPrinter reports the new choice.
            await preferencesManager.SetReceiptPrinterAsync(printer);
            return new PrinterSelection<BluetoothPrinterInfo>(printer);
        }

        /// <summary>
        /// Receipt printing is never reported as simulated, whatever the preferences hold.
        /// </summary>
        public bool IsSimulated => false;
    }
}
