/*
 * Known Bluetooth device name patterns, held as string constants.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public static class KnownBluetoothDeviceNamePatterns
{
    public const string LID710 = "LID710";
}
