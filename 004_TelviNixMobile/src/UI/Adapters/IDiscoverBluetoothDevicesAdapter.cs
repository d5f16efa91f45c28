/*
 * A progress screen to which the controller attaches a handler for Bluetooth discovery events.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDiscoverBluetoothDevicesAdapter: IProgressAdapter
    {
        void RegisterBluetoothDiscoverEventHandler(IBluetoothDiscoveryEventHandler eventHandler);
    }
}
