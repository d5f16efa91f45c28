/*
 * Classic Bluetooth contract. It discovers devices, stops discovery, and returns a byte-level
 * IDeviceConnection for a device address.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IBluetoothProvider
{
    bool IsBluetoothEnabled { get; }
    bool IsBluetoothDisabled { get; }

    void StopDiscovery();
    bool DiscoverDevices();
    IDeviceConnection GetBluetoothDeviceConnection(string address);
}
