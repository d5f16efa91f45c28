/*
 * Bluetooth LE service, characteristic and descriptor UUID strings. Three use the Bluetooth base
 * UUID form, a 16-bit short id in the first group with the fixed standard suffix; the second
 * service id is a full custom 128-bit value.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public static class BluetoothLeUuid
{
    public const string ALERT_SERVICE = "00001811-0000-1000-8000-00805f9b34fb";
    public const string LID710_SERVICE = "11223344-5566-7788-9900-aabbccddeeff";
    public const string NEW_ALERT_CHARACTERISTIC = "00002a46-0000-1000-8000-00805f9b34fb";
    public const string NOTIFICATION_DESCRIPTOR = "00002902-0000-1000-8000-00805f9b34fb";
}
