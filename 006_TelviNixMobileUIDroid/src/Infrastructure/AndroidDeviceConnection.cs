/*
 * Gives one byte-stream connection to a device over TCP or Bluetooth, built by ForTcp or
 * ForBluetooth around an ISocket. Open connects, Write sends data in paced chunks, Read polls for
 * incoming bytes until a timeout, and Close releases the socket. Failures are reported to
 * IEventTracker and become false or empty results; FlushInputStream calls the socket directly
 * without that handling.
 */
using System;
using System.IO;
using System.Threading;
using Android.Bluetooth;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidDeviceConnection : IDeviceConnection
{
    private readonly IEventTracker eventTracker;
    private ISocket? socket;

    public static AndroidDeviceConnection ForTcp(string ipAddress, int portNumber)
    {
        var socket = new AndroidTcpSocket(ipAddress, portNumber);
        return new AndroidDeviceConnection(socket);
    }

    public static AndroidDeviceConnection ForBluetooth(BluetoothAdapter adapter, string bluetoothAddress)
    {
        var socket = AndroidBluetoothSocket.Create(adapter, bluetoothAddress);
        return new AndroidDeviceConnection(socket);
    }

    private AndroidDeviceConnection(ISocket socket)
    {
        this.socket = socket;
        eventTracker = IoC.Resolve<IEventTracker>();
    }

    public bool Open()
    {
        try
        {
            socket!.Connect();
            return true;
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);

            try
            {
                // A failure while closing is swallowed; Open still returns false.
                socket!.Close();
                return false;
            }
            catch
            {
                return false;
            }
        }
    }

    public bool Write(byte[] pageBytes)
    {
        try
        {
            var writtenBytes = 0;
            do
            {
                // Sends at most 256 bytes per pass, so a 600-byte page goes out as 256, 256, then
                // 88 bytes. An empty page still makes one zero-length write.
                var remainingToBeWritten = Math.Min(256, pageBytes.Length - writtenBytes);
         
                socket!.OutputStream.Write(pageBytes, writtenBytes, remainingToBeWritten);
                socket.OutputStream.Flush();

                // Need to wait a bit for the printer to respond/process data, otherwise it can be overwhelmed
                // and discard remaining bytes for printing.
                Thread.Sleep(10);

                writtenBytes += remainingToBeWritten;

            } while (writtenBytes < pageBytes.Length);
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);

            return false;
        }

        return true;
    }

    public void Dispose()
    {
        Close();
    }

    public void Close()
    {
        try
        {
            socket?.Close();
            socket?.Dispose();
            // Nulled so a second Close or Dispose does nothing; Open afterwards fails and returns
            // false.
            socket = null;
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
        }
    }

    // ReSharper disable once InconsistentNaming
    private bool IsConnected => socket?.IsConnected ?? false;
    public bool IsNotConnected => !IsConnected;

    public byte[] Read(int maxLength, int timeoutMs = 1000)
    {
        // Polls without sleeping until some bytes arrive or the timeout passes. One read returns
        // at most maxLength bytes: maxLength 64 with 10 bytes available gives a 10-byte array. A
        // timeout, a null socket or a read error gives an empty array.
        var timeoutAt = DateTime.Now.AddMilliseconds(timeoutMs);
        var buffer = new byte[maxLength];
        var length = 0;
        
        do
        {
            try
            {
                if (socket?.InputStream.IsDataAvailable() == true)
                    length = socket.InputStream.Read(buffer, 0, buffer.Length);
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
                return [];
            }
        } while (length < 1 && DateTime.Now < timeoutAt);

        var result = new byte[length];
        Buffer.BlockCopy(buffer, 0, result, 0, length);
        
        return result;
    }

    public void FlushInputStream()
    {
        socket!.InputStream.Flush();
    }
}
