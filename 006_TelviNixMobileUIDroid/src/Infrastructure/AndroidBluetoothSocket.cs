/*
 * Adapts an Android RFCOMM Bluetooth socket to the ISocket interface used by
 * AndroidDeviceConnection. Create cancels adapter discovery, looks up the device by address and
 * makes an insecure socket for the service UUID in StandardBluetoothUuid. Connect must be called
 * before the streams are used.
 */
using System.IO;
using Android.Bluetooth;
using Java.Util;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidBluetoothSocket : ISocket
{
    private const string StandardBluetoothUuid = "00001101-0000-1000-8000-00805F9B34FB";

    private readonly BluetoothSocket socket;

    private AndroidBluetoothSocket(BluetoothSocket socket)
    {
        this.socket = socket;
    }

    public static AndroidBluetoothSocket Create(BluetoothAdapter bluetoothAdapter, string address)
    {
        // Any running discovery is stopped before the socket is created.
        bluetoothAdapter.CancelDiscovery();

        var remoteDevice = bluetoothAdapter.GetRemoteDevice(address);

        var rfcommSocket = remoteDevice!
            .CreateInsecureRfcommSocketToServiceRecord(UUID.FromString(StandardBluetoothUuid));
        
        return new AndroidBluetoothSocket(rfcommSocket);
    }

    public void Dispose()
    {
        socket.Dispose();
    }

    public void Connect()
    {
        socket.Connect();
    }

    public void Close()
    {
        socket.Close();
    }

    public Stream OutputStream => socket.OutputStream!;
    public Stream InputStream => socket.InputStream;
    public bool IsConnected => socket.IsConnected;
}
