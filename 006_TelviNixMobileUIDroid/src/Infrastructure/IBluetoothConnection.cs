namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// A serial link to one Bluetooth device, opened by its address.
    /// </summary>
    public interface IBluetoothConnection : IDisposable
    {
        bool Initialize(string bluetoothAddress);
        bool Write(byte[] pageBytes);
        void Close();
        bool IsNotConnected { get; }
        byte[] ReadBytes(int maxLength, int timeoutMs = 1000);
    }

    /// <summary>
    /// A connection to a Bluetooth printer that can confirm a print job finished.
    /// </summary>
    public interface IBluetoothDeviceConnection : IDisposable
    {
        bool Initialize(string bluetoothAddress);
        bool Write(byte[] pageBytes);
        void Close();
        bool VerifyPrintJobCompleted();
    }
}
