/*
 * Outcome of asking the user to pick a Bluetooth device; NoDevicesFoundResult sets NoDevicesFound
 * and leaves DeviceSelected false.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class ChooseBluetoothDeviceResult
    {
        public bool DeviceSelected { get; set; }

        public bool NoDevicesFound { get; set; }

        public static ChooseBluetoothDeviceResult NoDevicesFoundResult()
        {
            return
                new ChooseBluetoothDeviceResult()
                {
                      NoDevicesFound = true
                };
        }
    }
}
