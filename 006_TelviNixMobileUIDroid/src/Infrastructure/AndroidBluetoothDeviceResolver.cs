/*
 * Lets the user choose a Bluetooth printer through two modal screens, one to scan and one to
 * select, and records the choice. The scan result and the chosen printer are stored in shared app
 * data, and the printer is added to or updated in the known-printers preference with a last-used
 * time. Initialize must run before SetCurrentPrinter, because it sets the adapter and the
 * Bluetooth provider that the later calls use.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidBluetoothDeviceResolver : IBluetoothDeviceResolver
    {
        private readonly AppData appData;
        private readonly INavigationProvider navigationProvider;
        private readonly IPreferencesManager preferencesManager;
        private IAdapter parentAdapter;
        private IBluetoothProvider bluetoothProvider;


        public AndroidBluetoothDeviceResolver(AppData appData, INavigationProvider navigationProvider, IPreferencesManager preferencesManager)
        {
            this.appData = appData;
            this.navigationProvider = navigationProvider;
            this.preferencesManager = preferencesManager;
        }

        public void Initialize(IAdapter adapter)
        {
            parentAdapter = adapter;
            // The adapter is cast to an Android Context for the provider, so the adapter passed in
            // is expected to be one.
            bluetoothProvider = new AndroidBluetoothProvider(adapter as Android.Content.Context);
        }

        public async Task<bool> SetCurrentPrinter()
        {
            var discoveryResult = await navigationProvider.ShowModalAsync<BluetoothDiscoveryResult>(parentAdapter, MobileViews.ScanPrinters);
            // No printers found ends the flow with a toast, and the selection screen is never
            // shown.
            if (discoveryResult.Devices.None())
            {
                parentAdapter.ShowToast(LocalizableStrings.NoPrintersFoundMessage);
                return false;
            }

            // The discovered list is stored before the selection modal opens.
            appData.Set("bluetoothDevices",  discoveryResult.Devices);
            var selectedDevice = await navigationProvider.ShowModalAsync<BluetoothDeviceInfo>(parentAdapter, MobileViews.SelectPrinter);
            if (selectedDevice != null)
            {
                // The name comes from the Bluetooth provider by address and replaces any name the
                // selection carried.
                selectedDevice.Name = GetNameFor(selectedDevice.Address);
                appData.Set("currentPrinter", selectedDevice);
                SavePrinter(selectedDevice);
            }

            // True only when a device was chosen; a cancelled selection (null) returns false.
            return selectedDevice != null;
        }

        private string GetNameFor(string deviceAddress)
        {
            return bluetoothProvider.GetNameFor(deviceAddress); 
        }

        private void SavePrinter(BluetoothDeviceInfo selectedDevice)
        {
            var knownPrinters = preferencesManager.KnownPrinters;
            // SingleOrDefault matches by address and throws if two stored entries share an
            // address.
            var storedDevice = knownPrinters.SingleOrDefault(kp => kp.Address == selectedDevice.Address);
            if (storedDevice == null)
            {
                knownPrinters.Add(new BluetoothDeviceInfo(selectedDevice.Name, selectedDevice.Address, System.DateTime.UtcNow));
            }
            else
            {
                // An empty new name keeps the stored name, while the timestamp is always
                // refreshed.
                storedDevice.Name = selectedDevice.Name.HasValue() ? selectedDevice.Name : storedDevice.Name;
                storedDevice.LastUsedDateUtc = System.DateTime.UtcNow;
            }

            // The list is assigned back through the property setter, even when it was only changed
            // in place.
            preferencesManager.KnownPrinters = knownPrinters;
        }
    }
}
