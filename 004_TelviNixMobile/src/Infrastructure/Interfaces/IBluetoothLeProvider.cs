/*
 * Declares the Bluetooth LE contract. Scans are filtered by a service UUID, connections go to one
 * device by MAC address, and characteristic notifications arrive as raw byte arrays.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IBluetoothLeProvider
{
    bool IsBluetoothEnabled { get; }
    bool IsBluetoothDisabled { get; }

    void StopDiscovery();
    void StartDiscovery(Action<BluetoothLeDevice> onDeviceDiscovered, string serviceUuid);
    bool ConnectAndSubscribeToNotifications(
        string macAddress,
        string serviceUuid,
        string characteristicUuid,
        Func<byte[], Task> onNotify);

    void DisconnectFromCurrentDevice();
}
