/*
 * Presents a list of Bluetooth devices that other code has stored in AppData under
 * "bluetoothDevices"; nothing here scans for devices or filters them. Initialize loads that list
 * into a field. Until it runs, the other members see a null list. Search ignores its filter and
 * returns the same list as GetDefaultItems. Both id lookups throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class BluetoothPrinterSearchDataSource : ISearchDataSource<BluetoothDeviceInfo>
    {
        private readonly AppData appData;
        private IList<BluetoothDeviceInfo> availableDevices;

        public BluetoothPrinterSearchDataSource(AppData appData)
        {
            this.appData = appData;
        }

        public async Task<BluetoothDeviceInfo> Initialize(IAdapter adapter)
        {
            // Each Initialize call fetches the list again; the other members use whatever it
            // returned.
            availableDevices = appData.Get<IList<BluetoothDeviceInfo>>("bluetoothDevices");
            return await Task.FromResult((BluetoothDeviceInfo)null);
        }

        public IList<BluetoothDeviceInfo> Search(string filter, Action cancellationCheckpoint = null)
        {
            // The filter and checkpoint are ignored, so every input yields the full list.
            return availableDevices;
        }

        public int TotalItemsAvailable()
        {
            return availableDevices.Count;
        }

        public IList<BluetoothDeviceInfo> GetDefaultItems()
        {
            return availableDevices;
        }

        public BluetoothDeviceInfo GetById(int id)
        {
            throw new NotSupportedException();
        }

        public BluetoothDeviceInfo GetByMId(string mId)
        {
            throw new NotSupportedException();
        }
    }
}
