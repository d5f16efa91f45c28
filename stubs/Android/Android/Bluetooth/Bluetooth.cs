// Stand-in for Android.Bluetooth. The host's Bluetooth adapter is switched on, with one device in
// range: a printer (BluetoothPrinterStandIn), which discovery finds, which keeps the bytes sent to
// it and which answers a Toshiba (TPCL) printer's status requests as a ready printer. A socket to any
// other address fails to connect, and a GATT connection never reports a state change.
using System.Collections.Generic;
using System.IO;
using Android.Content;

namespace Android.Bluetooth
{
    public partial class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter { get; } = new BluetoothAdapter();
    }

    public partial class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
        public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";
        public const string ExtraState = "android.bluetooth.adapter.extra.STATE";

        public bool IsEnabled => true;

        public bool IsDiscovering { get; private set; }

        /// <summary>
        /// Broadcasts that discovery started, that the printer in range was found, and that it
        /// finished.
        /// </summary>
        public bool StartDiscovery()
        {
            IsDiscovering = true;
            Android.App.ActivityThread.SendBroadcast(new Intent(ActionDiscoveryStarted));
            Android.App.ActivityThread.SendBroadcast(new Intent(BluetoothDevice.ActionFound).PutExtra(BluetoothDevice.ExtraDevice, new BluetoothDevice(BluetoothPrinterStandIn.Address)));
            Android.App.ActivityThread.SendBroadcast(new Intent(ActionDiscoveryFinished));
            return true;
        }

        public bool CancelDiscovery()
        {
            var wasDiscovering = IsDiscovering;
            IsDiscovering = false;
            return wasDiscovering;
        }

        public Android.Bluetooth.LE.BluetoothLeScanner BluetoothLeScanner => null;

        public BluetoothDevice GetRemoteDevice(string address)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(address ?? string.Empty, "^([0-9A-F]{2}:){5}[0-9A-F]{2}$"))
            {
                throw new Java.Lang.IllegalArgumentException(address + " is not a valid Bluetooth address");
            }

            return new BluetoothDevice(address);
        }
    }

    public enum State
    {
        Off = 10,
        TurningOn = 11,
        On = 12,
        TurningOff = 13,
    }

    public partial class BluetoothDevice : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        internal BluetoothDevice(string address)
        {
            Address = address;
        }

        public string Address { get; }

        /// <summary>
        /// The printer's name; null for another device, which was never seen and reported none.
        /// </summary>
        public string Name => Address == BluetoothPrinterStandIn.Address ? BluetoothPrinterStandIn.Name : null;

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(Address);

        /// <summary>
        /// Returns the connection object; the device is out of reach, so it never connects.
        /// </summary>
        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback) => new BluetoothGatt(this);
    }

    public partial class BluetoothSocket : Java.Lang.Object
    {
        private readonly string address;

        internal BluetoothSocket(string address)
        {
            this.address = address;
        }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// What the printer sends back.
        /// </summary>
        public Stream InputStream => IsConnected ? BluetoothPrinterStandIn.Output : throw new Java.IO.IOException("socket not connected");

        public Stream OutputStream => IsConnected ? BluetoothPrinterStandIn.Input : throw new Java.IO.IOException("socket not connected");

        /// <summary>
        /// Connects to the printer in range; any other device is out of reach, so the connection
        /// fails as on a device.
        /// </summary>
        public void Connect() => IsConnected = address == BluetoothPrinterStandIn.Address
            ? true
            : throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");

        public void Close() => IsConnected = false;
    }

    /// <summary>
    /// The printer in the host's Bluetooth range: it keeps every byte sent to it, and answers as a
    /// ready Toshiba printer does, in the status form that the app reads (TpclPrinterWriter): a
    /// status request ({FM|}) with "&lt;?" and the status "00" (ready), a page issued ({XS;...|}) with
    /// STX ESC and the status "40" (issued).
    /// </summary>
    public static partial class BluetoothPrinterStandIn
    {
        public const string Name = "Printer";
        public const string Address = "00:11:22:33:44:55";

        private static readonly MemoryStream Paper = new Feed();
        private static readonly Replies Answers = new Replies();
        private static int read;

        internal static Stream Input => Paper;

        internal static Stream Output => Answers;

        /// <summary>
        /// The bytes received so far.
        /// </summary>
        public static byte[] Received => Paper.ToArray();

        /// <summary>
        /// Answers each command completed since the last one answered.
        /// </summary>
        private static void Answer()
        {
            var text = System.Text.Encoding.Latin1.GetString(Paper.GetBuffer(), read, (int)Paper.Length - read);
            var done = 0;
            for (int start, end; (start = text.IndexOf('{', done)) >= 0 && (end = text.IndexOf("|}", start, StringComparison.Ordinal)) >= 0; done = end + 2)
            {
                var command = text[start..(end + 2)];
                if (command == "{FM|}")
                {
                    Answers.Send("<?00");
                }
                else if (command.StartsWith("{XS;", StringComparison.Ordinal))
                {
                    Answers.Send("\u0002\u001b40");
                }
            }

            // A command not yet complete is read again once the rest of it has come.
            var open = text.IndexOf('{', done);
            read += open < 0 ? text.Length : open;
        }

        /// <summary>
        /// The bytes sent to the printer, each command answered as it completes.
        /// </summary>
        private sealed class Feed : MemoryStream
        {
            public override void Write(byte[] buffer, int offset, int count)
            {
                lock (Paper)
                {
                    base.Write(buffer, offset, count);
                    Answer();
                }
            }
        }

        /// <summary>
        /// The printer's answers, read in the order it sent them.
        /// </summary>
        private sealed class Replies : MemoryStream
        {
            public void Send(string reply)
            {
                var at = Position;
                Seek(0, SeekOrigin.End);
                Write(System.Text.Encoding.ASCII.GetBytes(reply));
                Position = at;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                lock (Paper)
                {
                    return base.Read(buffer, offset, count);
                }
            }
        }
    }

    public partial class BluetoothGatt : Java.Lang.Object
    {
        internal BluetoothGatt(BluetoothDevice device)
        {
            Device = device;
        }

        public BluetoothDevice Device { get; }

        /// <summary>
        /// Services are only known after a connection, which this device never makes.
        /// </summary>
        public bool DiscoverServices() => false;

        public BluetoothGattService GetService(Java.Util.UUID uuid) => null;

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable) => false;

        public bool WriteDescriptor(BluetoothGattDescriptor descriptor) => false;

        /// <summary>
        /// The API 33 form; returns a status code, not connected here.
        /// </summary>
        public int WriteDescriptor(BluetoothGattDescriptor descriptor, byte[] value) => (int)GattStatus.Failure;

        public void Disconnect()
        {
        }

        public void Close()
        {
        }
    }

    public abstract partial class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
        }

        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
        {
        }

        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
        }

        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, byte[] value)
        {
        }
    }

    public partial class BluetoothGattService : Java.Lang.Object
    {
        private readonly List<BluetoothGattCharacteristic> characteristics = new List<BluetoothGattCharacteristic>();

        public BluetoothGattCharacteristic GetCharacteristic(Java.Util.UUID uuid) =>
            characteristics.FirstOrDefault(c => c.Uuid.Equals(uuid));
    }

    public partial class BluetoothGattCharacteristic : Java.Lang.Object
    {
        private readonly List<BluetoothGattDescriptor> descriptors = new List<BluetoothGattDescriptor>();
        private byte[] value;

        public BluetoothGattCharacteristic(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }

        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid) => descriptors.FirstOrDefault(d => d.Uuid.Equals(uuid));

        public byte[] GetValue() => value;
    }

    public partial class BluetoothGattDescriptor : Java.Lang.Object
    {
        public BluetoothGattDescriptor(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public static IList<byte> EnableNotificationValue { get; } = new byte[] { 0x01, 0x00 };

        public Java.Util.UUID Uuid { get; }

        public bool SetValue(byte[] value) => true;
    }

    public enum GattStatus
    {
        Success = 0,
        Failure = 257,
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Disconnecting = 3,
    }
}

namespace Android.Bluetooth.LE
{
    public partial class BluetoothLeScanner : Java.Lang.Object
    {
        public void StartScan(IList<ScanFilter> filters, ScanSettings settings, ScanCallback callback)
        {
        }

        public void StopScan(ScanCallback callback)
        {
        }
    }

    public abstract partial class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
        }
    }

    public enum ScanCallbackType
    {
        AllMatches = 1,
    }

    public partial class ScanResult : Java.Lang.Object
    {
        public ScanResult(BluetoothDevice device)
        {
            Device = device;
        }

        public BluetoothDevice Device { get; }
    }

    public partial class ScanFilter : Java.Lang.Object
    {
        private ScanFilter()
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder SetServiceUuid(Android.OS.ParcelUuid value) => this;

            public ScanFilter Build() => new ScanFilter();
        }
    }

    public partial class ScanSettings : Java.Lang.Object
    {
        private ScanSettings()
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder SetCallbackType(ScanCallbackType value) => this;

            public ScanSettings Build() => new ScanSettings();
        }
    }
}
