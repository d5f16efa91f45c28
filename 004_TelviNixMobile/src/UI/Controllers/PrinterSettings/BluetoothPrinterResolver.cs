using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.PrinterSettings
{
    /// <summary>
    /// Picks a receipt printer: scans for Bluetooth devices, lets the user choose one of those found
    /// and the printer language it speaks.
    /// </summary>
    public class BluetoothPrinterResolver
    {
        private readonly AppData appData;
        private readonly INavigationProvider navigationProvider;

        public BluetoothPrinterResolver(AppData appData, INavigationProvider navigationProvider)
        {
            this.appData = appData;
            this.navigationProvider = navigationProvider;
        }

        /// <summary>
        /// Null when no device is found or the user cancels a step.
        /// </summary>
        public async Task<BluetoothPrinterInfo> SelectPrinter(IAdapter adapter)
        {
            var discoveryResult = await navigationProvider.ShowModalAsync<BluetoothDiscoveryResult>(adapter, MobileViews.ScanPrinters);
            if (discoveryResult == null || discoveryResult.Devices.None())
            {
                adapter.ShowToast(LocalizableStrings.NoPrintersFoundMessage);
                return null;
            }

            // The printer list reads the devices found from app data.
            appData.Set(AppDataKeys.BluetoothDevicesInRange, discoveryResult.Devices);

            var device = await navigationProvider.ShowModalAsync<BluetoothDeviceInfo>(adapter, MobileViews.SelectPrinter, SearchOptions.BluetoothPrinters);
            if (device == null)
            {
                return null;
            }

            var languageResult = await navigationProvider.ShowModalAsync<SelectItemResult<SelectablePrinterLanguage>>(adapter, MobileViews.SelectItem, new SearchOptions
            {
                SearchType = SearchType.CustomList,
                HideSearch = true,
                Items = SelectablePrinterLanguage.ValidTypes.Cast<ISelectableItem>().ToList(),
                Required = true,
                DisableAutoSelect = true
            });

            var printerLanguage = languageResult?.Item?.PrinterLanguage;
            if (printerLanguage == null)
            {
                return null;
            }

            return new BluetoothPrinterInfo(device.Name, device.Address, printerLanguage.Value);
        }
    }
}
