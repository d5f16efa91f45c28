/*
 * Lists Bluetooth LE devices found by a live scan rather than stored records. Initialize checks
 * scan permission and that Bluetooth is on, reporting a failure through the adapter. It then drops
 * any current connection and starts discovery. Each discovered device that passes the optional
 * name filter and is new by address joins a shared queue, and the update callback fires. Search,
 * the count, default items and address lookup read snapshots of that queue, so they reflect
 * whatever has been found so far. Cleanup disconnects and stops discovery.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class BluetoothLeDeviceDataSource : ISearchDataSource<BluetoothLeDevice>
    {
        private readonly IBluetoothLeProvider bluetoothLeProvider;
        private readonly IPermissionService permissionService;
        /// <summary>
        /// The discovery callback writes to this queue while the search methods enumerate it;
        /// ConcurrentQueue allows enumeration during enqueues. Nothing in this class removes
        /// devices.
        /// </summary>
        private readonly ConcurrentQueue<BluetoothLeDevice> foundDevices;
        private readonly string serviceUuidFilter;
        private readonly string deviceNameFilter;
        /// <summary>
        /// May be null; it is invoked with the null-conditional operator.
        /// </summary>
        private readonly Action dataSourceUpdated;

        public BluetoothLeDeviceDataSource(string serviceUuidFilter, string deviceNameFilter, Action dataSourceUpdated)
        {
            bluetoothLeProvider = IoC.Resolve<IBluetoothLeProvider>();
            permissionService = IoC.Resolve<IPermissionService>();
            this.serviceUuidFilter = serviceUuidFilter;
            this.deviceNameFilter = deviceNameFilter;
            this.dataSourceUpdated = dataSourceUpdated;
            foundDevices = new ConcurrentQueue<BluetoothLeDevice>();
        }

        /// <summary>
        /// Always completes with null. When permission is refused or Bluetooth is off, it shows an
        /// error and returns early without starting a scan.
        /// </summary>
        public async Task<BluetoothLeDevice> Initialize(IAdapter adapter)
        {
            var hasBluetoothScanPermission = permissionService.CheckBluetoothScanPermissionStatus() == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted;

            if (!hasBluetoothScanPermission)
            {
                var status = await permissionService.RequestBluetoothScanPermission();
                if (status != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                {
                    await adapter.ShowErrorMessageAsync(permissionService.BluetoothScanPermissionRequiredMessage, LocalizableStrings.PermissionRequiredTitle);

                    return null;
                }
            }

            if (bluetoothLeProvider.IsBluetoothDisabled)
            {
                await adapter.ShowErrorMessageAsync(LocalizableStrings.EnableBluetoothTryAgainMessage, LocalizableStrings.BluetoothMustBeEnabled);

                return null;
            }

            // Best not to have connections while discovering
            bluetoothLeProvider.DisconnectFromCurrentDevice();

            // The name filter is applied case-insensitively, and only when one was given; the
            // service UUID filter is handed to the provider.
            bluetoothLeProvider.StartDiscovery(device =>
            {
                if (deviceNameFilter.HasValue() && !device.Name.ContainsIgnoreCase(deviceNameFilter))
                {
                    return;
                }

                // Devices are deduplicated by address, ignoring case, so repeated reports of the
                // same device add only one entry.
                if (foundDevices.Any(d => d.Address.EqualsIgnoreCase(device.Address)))
                {
                    return;
                }

                foundDevices.Enqueue(device);
                // Fires once per newly queued device, letting the owner refresh its list.
                dataSourceUpdated?.Invoke();
            }, serviceUuidFilter);

            return null;
        }

        public void Cleanup()
        {
            bluetoothLeProvider?.DisconnectFromCurrentDevice();
            bluetoothLeProvider?.StopDiscovery();
        }

        /// <summary>
        /// An empty filter returns every device found so far; otherwise a device is kept when its
        /// name or its address contains the filter, ignoring case.
        /// </summary>
        public IList<BluetoothLeDevice> Search(string filter, Action cancellationCheckpoint = null)
        {
            if (filter.DoesNotHaveValue())
            {
                return foundDevices.ToList();
            }

            var results = foundDevices.Where(d => d.Name.ContainsIgnoreCase(filter) || d.Address.ContainsIgnoreCase(filter)).ToList();
            cancellationCheckpoint?.Invoke();

            return results;
        }

        public int TotalItemsAvailable()
        {
            return foundDevices.Count;
        }

        public IList<BluetoothLeDevice> GetDefaultItems()
        {
            return foundDevices.ToList();
        }

        /// <summary>
        /// Devices carry no integer id and are looked up by address through GetByMId.
        /// </summary>
        public BluetoothLeDevice GetById(int id)
        {
            throw new System.NotSupportedException();
        }

        public BluetoothLeDevice GetByMId(string mId)
        {
            // Compares the address ignoring case, and returns null if that device has not been
            // found yet.
            return foundDevices.FirstOrDefault(d => d.Address.EqualsIgnoreCase(mId));
        }
    }
}
