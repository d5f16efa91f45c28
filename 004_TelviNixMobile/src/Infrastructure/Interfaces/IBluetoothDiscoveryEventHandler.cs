/*
 * Receives Bluetooth discovery callbacks: start, each found device, completion, or failure to
 * start.
 */
using TelviNix.Mobile.Infrastructure.Devices;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IBluetoothDiscoveryEventHandler
{
    void OnDiscoveryStarted();
    void OnDeviceFound(BluetoothDeviceInfo bluetoothDevice);
    void OnDiscoveryCompleted();
    void OnStartDiscoveryFailed();
}
