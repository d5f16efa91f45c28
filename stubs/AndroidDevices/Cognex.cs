// Stand-in for the Cognex mobile barcode SDK (Com.Cognex.Mobile.Barcode.Sdk) and its DataMan system
// (Com.Cognex.Dataman.Sdk). No Cognex MX device is attached to the host: the device is unavailable,
// and a connection attempt completes with an error.
using System.Collections.Generic;
using Android.Content;

namespace Com.Cognex.Dataman.Sdk
{
    public sealed partial class ConnectionState : Java.Lang.Object
    {
        private readonly string name;

        private ConnectionState(string name)
        {
            this.name = name;
        }

        public static ConnectionState Disconnected { get; } = new ConnectionState("Disconnected");

        public static ConnectionState Connected { get; } = new ConnectionState("Connected");

        public override string ToString() => name;
    }

    public sealed partial class ResultType : Java.Lang.Object
    {
        private readonly string name;

        private ResultType(string name)
        {
            this.name = name;
        }

        public static ResultType ReadString { get; } = new ResultType("READ_STRING");

        public static ResultType ReadXml { get; } = new ResultType("READ_XML");

        public override string ToString() => name;
    }

    public partial class DataManSystem : Java.Lang.Object
    {
        public Java.Util.EnumSet ResultTypes { get; set; }
    }
}

namespace Com.Cognex.Mobile.Barcode.Sdk
{
    using Com.Cognex.Dataman.Sdk;

    public partial class ReaderDevice : Java.Lang.Object
    {
        private ReaderDevice()
        {
        }

        public ConnectionState ConnectionState { get; } = ConnectionState.Disconnected;

        public DataManSystem DataManSystem { get; } = new DataManSystem();

        public static ReaderDevice GetMXDevice(Context context) => new ReaderDevice();

        public Availability GetAvailability() => Availability.Unavailable;

        /// <summary>
        /// The device never becomes available, so the listener is never called.
        /// </summary>
        public void StartAvailabilityListening()
        {
        }

        public void StopAvailabilityListening()
        {
        }

        public void SetReaderDeviceListener(IReaderDeviceListener value)
        {
        }

        /// <summary>
        /// The device is unavailable, so the attempt completes at once with an error.
        /// </summary>
        public void Connect(IOnConnectionCompletedListener completed) =>
            completed?.OnConnectionCompleted(this, new Java.Lang.Exception("The MX device is not available"));

        public void Disconnect()
        {
        }

        public void SetSymbologyEnabled(Symbology symbology, bool enable, IOnSymbologyListener symbologyListener)
        {
        }

        public sealed partial class Symbology : Java.Lang.Object
        {
            private readonly string name;

            private Symbology(string name)
            {
                this.name = name;
            }

            public static Symbology C128 { get; } = new Symbology("C128");
            public static Symbology C39 { get; } = new Symbology("C39");
            public static Symbology Datamatrix { get; } = new Symbology("DATAMATRIX");
            public static Symbology Qr { get; } = new Symbology("QR");
            public static Symbology I2o5 { get; } = new Symbology("I2O5");

            public override string ToString() => name;
        }

        public sealed partial class Availability : Java.Lang.Object
        {
            private readonly string name;

            private Availability(string name)
            {
                this.name = name;
            }

            public static Availability Available { get; } = new Availability("AVAILABLE");
            public static Availability Unavailable { get; } = new Availability("UNAVAILABLE");

            public override string ToString() => name;
        }

        public partial interface IOnConnectionCompletedListener
        {
            void OnConnectionCompleted(ReaderDevice reader, Java.Lang.Exception error);
        }

        public partial interface IReaderDeviceListener
        {
            void OnConnectionStateChanged(ReaderDevice reader);

            void OnReadResultReceived(ReaderDevice reader, ReadResults results);

            void OnAvailabilityChanged(ReaderDevice reader);
        }

        public partial interface IOnSymbologyListener
        {
        }
    }

    public partial class ReadResults : Java.Lang.Object
    {
        private readonly List<ReadResult> results;

        public ReadResults(IList<ReadResult> results, IList<ReadResult> subResults)
        {
            this.results = results.ToList();
            SubResults = subResults;
        }

        public IList<ReadResult> SubResults { get; }

        public int Count => results.Count;

        public ReadResult GetResultAt(int index) => results[index];
    }

    public partial class ReadResult : Java.Lang.Object
    {
        public bool IsGoodRead { get; set; }

        public string ReadString { get; set; }

        public string Xml { get; set; }
    }
}
