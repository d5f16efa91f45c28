/*
 * Result of a Bluetooth scan: a success flag and a device list that starts empty; Failed builds a
 * new instance each time, with Success false.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Devices;

namespace TelviNix.Mobile.Infrastructure
{
    public class BluetoothDiscoveryResult
    {
        public bool Success { get; set; }

        public IList<BluetoothDeviceInfo> Devices { get; }

        public BluetoothDiscoveryResult()
        {
            Devices = new List<BluetoothDeviceInfo>();
        }

        public static BluetoothDiscoveryResult Failed => new BluetoothDiscoveryResult();
    }
}
