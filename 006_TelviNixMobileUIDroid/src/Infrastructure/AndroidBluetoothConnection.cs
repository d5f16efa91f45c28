/*
 * Opens an RFCOMM connection to a remote Bluetooth device by address, sends data to it and reads
 * replies, all through one shared socket field. Initialize must succeed before Write or ReadBytes
 * can do useful work, and Close or Dispose releases the socket and sets it back to null. Failures
 * come back as false or an empty array rather than exceptions, and Write, ReadBytes and Close
 * report theirs to the event tracker.
 */
using System;
using Android.Bluetooth;
using Java.Util;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidBluetoothConnection : IBluetoothConnection, IDisposable
    {
        private readonly BluetoothAdapter bluetoothAdapter;
        private readonly IEventTracker eventTracker;
        private BluetoothSocket socket;
        /// <summary>
        /// The well-known Serial Port Profile service UUID, which selects the serial service on the
        /// remote device.
        /// </summary>
        private const string StandardBluetoothUuid = "00001101-0000-1000-8000-00805F9B34FB";

        public AndroidBluetoothConnection(BluetoothAdapter bluetoothAdapter)
        {
            this.bluetoothAdapter = bluetoothAdapter;

            eventTracker = IoC.Resolve<IEventTracker>();
        }

        public bool Initialize(string bluetoothAddress)
        {
            try
            {
                socket = GetSocketFor(bluetoothAddress);

                socket.Connect();

                return true;
            }
            catch
            {
                // If GetSocketFor threw, socket still holds its earlier value or null; a null
                // makes Close throw, and the inner catch turns that into false.
                try
                {
                    socket.Close();
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        private BluetoothSocket GetSocketFor(string bluetoothAddress)
        {
            // Android recommends cancelling discovery before connecting, because an active
            // discovery slows the connection.
            bluetoothAdapter.CancelDiscovery();
            var device = bluetoothAdapter.GetRemoteDevice(bluetoothAddress);
            return device.CreateInsecureRfcommSocketToServiceRecord(UUID.FromString(StandardBluetoothUuid));
        }

        public bool Write(byte[] pageBytes)
        {
            try
            {
                int offset = 0;
                do
                {
                    // Sends at most 256 bytes per write and flushes each piece, so 600 bytes go
                    // out as 256, 256 and 88; an empty array makes one zero-length write.
                    int bytesToWrite = Math.Min(256, pageBytes.Length - offset);
                    socket.OutputStream.Write(pageBytes, offset, bytesToWrite);
                    socket.OutputStream.Flush();
                    offset += bytesToWrite;
                }
                while (offset < pageBytes.Length);
            }
            catch(Exception ex)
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
                socket = null;
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
            }
        }

        private bool IsConnected
        {
            get { return socket?.IsConnected ?? false; }
        }
        
        public bool IsNotConnected
        {
            get { return !IsConnected; }
        }

        public byte[] ReadBytes(int maxLength, int timeoutMs = 1000)
        {
            DateTime timeout = DateTime.Now.AddMilliseconds(timeoutMs);
            var bytes = new byte[maxLength];
            int rread = 0;

            do
            {
                try
                {
                    // Checks for data before reading, so the loop keeps polling until bytes arrive
                    // or the deadline passes.
                    if (socket?.InputStream?.IsDataAvailable() == true)
                    {
                        // A single successful read ends the loop, so the result holds only what
                        // that one read returned, up to maxLength.
                        rread = socket.InputStream.Read(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception ex)
                {
                    eventTracker.TrackException(ex);
                    return new byte[0];
                }
            }
            while (rread < 1 && DateTime.Now < timeout);
            // Trims the buffer to the bytes actually read; a timeout yields an empty array, the
            // same as an error.
            var buffer = new byte[rread];
            Buffer.BlockCopy(bytes, 0, buffer, 0, rread);
            return buffer;
        }
    }
}
