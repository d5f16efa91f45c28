/*
 * Async callbacks that run when the device's Bluetooth is turned on or off.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IBluetoothPowerEventHandler
{
    Task OnBluetoothEnabled();
    Task OnBluetoothDisabled();
}
