/*
 * Wraps an unconnected Java socket for a fixed host and port, connects on demand with a 15-second
 * timeout, and exposes the socket's streams.
 */
using System;
using System.IO;
using Java.Net;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidTcpSocket : ISocket, IDisposable
{
    private const int ConnectTimeoutMs = 15000;

    private readonly string ipAddress;
    private readonly int portNumber;
    private readonly Socket socket = new Socket();

    public AndroidTcpSocket(string ipAddress, int portNumber)
    {
        this.ipAddress = ipAddress;
        this.portNumber = portNumber;
    }

    public void Dispose()
    {
        socket?.Dispose();
    }

    public void Connect()
    {
        var socketAddress = new InetSocketAddress(ipAddress, portNumber);
        // The timeout is in milliseconds; if no connection is made within 15000 ms, the Java call
        // throws instead of waiting indefinitely.
        socket?.Connect(socketAddress, ConnectTimeoutMs);
    }

    public void Close()
    {
        socket?.Close();
    }

    public Stream OutputStream => socket?.OutputStream;
    public Stream InputStream => socket?.InputStream;
    public bool IsConnected => socket?.IsConnected ?? false;
}
