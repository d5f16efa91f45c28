/*
 * Talks to a printer over a Bluetooth RFCOMM socket using the Serial Port Profile UUID. Initialize
 * connects by address and sends a mode command. Write then streams page bytes,
 * VerifyPrintJobCompleted reads the printer's status reply, and Close or Dispose releases the
 * socket. All these steps share the single socket field. Most failures are sent to the event
 * tracker and returned as false rather than thrown.
 */
using Android.Bluetooth;
using System;
using TelviNix.Mobile.Infrastructure.Interfaces;
using System.Text;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.Printing.Toshiba
{
    public class ToshibaBluetoothConnection : IBluetoothDeviceConnection
    {
        private readonly BluetoothAdapter bluetoothAdapter;
        private readonly IEventTracker eventTracker;
        private const string StandardBluetoothUuid = "00001101-0000-1000-8000-00805F9B34FB";
        private BluetoothSocket socket;
        private const int TpclPrintMode = 'A';

        /// <summary>
        /// A successful status reply has '4' at index 2 and '0' at index 3.
        /// </summary>
        private static class SuccessfulIssueResponse
        {
            public const byte ThirdByte = (byte)'4';
            public const byte FourthByte = (byte)'0';
        }

        public ToshibaBluetoothConnection(BluetoothAdapter bluetoothAdapter)
        {
            this.bluetoothAdapter = bluetoothAdapter;
            
            // The tracker is taken from the IoC container at construction rather than injected.
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        public bool Initialize(string bluetoothAddress)
        {
            try
            {
                socket = GetSocketFor(bluetoothAddress);
                socket.Connect();
                return SetPrintMode();
            }
            catch
            {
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
            // An ongoing discovery slows connections, so it is cancelled before the device is
            // looked up.
            bluetoothAdapter.CancelDiscovery();
            var bluetoothDevice = bluetoothAdapter.GetRemoteDevice(bluetoothAddress);
            return bluetoothDevice.CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID.FromString(StandardBluetoothUuid));
        }

        private bool SetPrintMode()
        {
            try
            {
                var command = BuildTpclModeCommand();
                // The command is all ASCII, so each character becomes one byte.
                var commandBytes = Encoding.Default.GetBytes(command);
                socket.OutputStream.Write(commandBytes, 0, commandBytes.Length);
                socket.OutputStream.Flush();
                return true;
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
                return false;
            }
        }

        /// <summary>
        /// Produces ESC, "M;A", LF, NUL, which is the bytes 27, 'M', ';', 'A', 10, 0.
        /// </summary>
        private static string BuildTpclModeCommand()
        {
            var command = $"M;{(char) TpclPrintMode}";
            return $"{(char) 27}{command}{(char) 10}{(char) 0}";
        }

        /// <summary>
        /// Unlike SetPrintMode, this write is not flushed.
        /// </summary>
        public bool Write(byte[] pageBytes)
        {
            try
            {
                socket.OutputStream.Write(pageBytes, 0, pageBytes.Length);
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
                // Null-conditional calls let Close run repeatedly; after the first call, socket is
                // null and nothing happens.
                socket?.Close();
                socket?.Dispose();
                socket = null;
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
            }
        }

        public bool VerifyPrintJobCompleted()
        {
            // The read runs on a pool thread and is waited on for at most 30 seconds. A timeout
            // returns false while the task keeps running.
            var task = System.Threading.Tasks.Task.Run(VerifyPrintJobCompletedImpl);
            var timeout = TimeSpan.FromSeconds(30);
            return task.Wait(timeout) && task.IsCompleted && task.Result;
        }

        private bool VerifyPrintJobCompletedImpl()
        {
            // check if client is closed//disconnected
            if (socket?.IsConnected == false)
            {
                return false;
            }

            var buffer = new byte[256];
            // Each read refills from index 0, so the final check sees the last chunk received.
            do
            {
                // read bytes from socket
                try
                {
                    socket?.InputStream.Read(buffer, 0, buffer.Length);
                }
                catch (System.Exception ex)
                {
                    eventTracker.TrackException(ex);
                    return false;
                }
            }
            while (socket?.InputStream.IsDataAvailable() == true);
            // For example, a reply whose bytes 2 and 3 are '4' and '0' returns true.
            return buffer[2] == SuccessfulIssueResponse.ThirdByte && buffer[3]== SuccessfulIssueResponse.FourthByte;
        }

    }

}
