// Stand-in for the Zebra RFID SDK (Com.Zebra.Rfid.Api3). No Zebra reader is attached to the host: the
// list of available readers is always empty and no reader event is ever raised. The reader, its
// configuration and its events are kept as plain objects holding what the app sets.
using System.Collections.Generic;
using Android.Content;

namespace Com.Zebra.Rfid.Api3
{
    /// <summary>
    /// Base of the SDK's named constants (Java enums): one shared instance per value.
    /// </summary>
    public abstract partial class ZebraEnum : Java.Lang.Object
    {
        private readonly string name;

        protected ZebraEnum(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public sealed partial class ENUM_TRANSPORT : ZebraEnum
    {
        private ENUM_TRANSPORT(string name) : base(name) { }
        public static ENUM_TRANSPORT Bluetooth { get; } = new ENUM_TRANSPORT("BLUETOOTH");
        public static ENUM_TRANSPORT ServiceSerial { get; } = new ENUM_TRANSPORT("SERVICE_SERIAL");
    }

    public sealed partial class ENUM_TRIGGER_MODE : ZebraEnum
    {
        private ENUM_TRIGGER_MODE(string name) : base(name) { }
        public static ENUM_TRIGGER_MODE RfidMode { get; } = new ENUM_TRIGGER_MODE("RFID_MODE");
        public static ENUM_TRIGGER_MODE BarcodeMode { get; } = new ENUM_TRIGGER_MODE("BARCODE_MODE");
    }

    public sealed partial class BATCH_MODE : ZebraEnum
    {
        private BATCH_MODE(string name) : base(name) { }
        public static BATCH_MODE Disable { get; } = new BATCH_MODE("DISABLE");
    }

    public sealed partial class DYNAMIC_POWER_OPTIMIZATION : ZebraEnum
    {
        private DYNAMIC_POWER_OPTIMIZATION(string name) : base(name) { }
        public static DYNAMIC_POWER_OPTIMIZATION Disable { get; } = new DYNAMIC_POWER_OPTIMIZATION("DISABLE");
    }

    public sealed partial class SESSION : ZebraEnum
    {
        private SESSION(string name) : base(name) { }
        public static SESSION SessionS0 { get; } = new SESSION("SESSION_S0");
    }

    public sealed partial class INVENTORY_STATE : ZebraEnum
    {
        private INVENTORY_STATE(string name) : base(name) { }
        public static INVENTORY_STATE InventoryStateA { get; } = new INVENTORY_STATE("INVENTORY_STATE_A");
    }

    public sealed partial class TAG_FIELD : ZebraEnum
    {
        private TAG_FIELD(string name) : base(name) { }
        public static TAG_FIELD PeakRssi { get; } = new TAG_FIELD("PEAK_RSSI");
        public static TAG_FIELD TagSeenCount { get; } = new TAG_FIELD("TAG_SEEN_COUNT");
    }

    public sealed partial class STOP_TRIGGER_TYPE : ZebraEnum
    {
        private STOP_TRIGGER_TYPE(string name) : base(name) { }
        public static STOP_TRIGGER_TYPE StopTriggerTypeImmediate { get; } = new STOP_TRIGGER_TYPE("STOP_TRIGGER_TYPE_IMMEDIATE");
        public static STOP_TRIGGER_TYPE StopTriggerTypeNAttemptsWithTimeout { get; } = new STOP_TRIGGER_TYPE("STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT");
    }

    public sealed partial class STATUS_EVENT_TYPE : ZebraEnum
    {
        private STATUS_EVENT_TYPE(string name) : base(name) { }
        public static STATUS_EVENT_TYPE HandheldTriggerEvent { get; } = new STATUS_EVENT_TYPE("HANDHELD_TRIGGER_EVENT");
        public static STATUS_EVENT_TYPE InventoryStartEvent { get; } = new STATUS_EVENT_TYPE("INVENTORY_START_EVENT");
        public static STATUS_EVENT_TYPE InventoryStopEvent { get; } = new STATUS_EVENT_TYPE("INVENTORY_STOP_EVENT");
        public static STATUS_EVENT_TYPE DisconnectionEvent { get; } = new STATUS_EVENT_TYPE("DISCONNECTION_EVENT");
    }

    public sealed partial class HANDHELD_TRIGGER_EVENT_TYPE : ZebraEnum
    {
        private HANDHELD_TRIGGER_EVENT_TYPE(string name) : base(name) { }
        public static HANDHELD_TRIGGER_EVENT_TYPE HandheldTriggerPressed { get; } = new HANDHELD_TRIGGER_EVENT_TYPE("HANDHELD_TRIGGER_PRESSED");
        public static HANDHELD_TRIGGER_EVENT_TYPE HandheldTriggerReleased { get; } = new HANDHELD_TRIGGER_EVENT_TYPE("HANDHELD_TRIGGER_RELEASED");
    }

    public sealed partial class RFIDResults : ZebraEnum
    {
        private RFIDResults(string name) : base(name) { }
        public static RFIDResults RfidCommOpenError { get; } = new RFIDResults("RFID_COMM_OPEN_ERROR");
    }

    public partial class InvalidUsageException : Java.Lang.Exception
    {
        public InvalidUsageException(string info)
            : base(info)
        {
            Info = info;
        }

        public string Info { get; }
    }

    public partial class OperationFailureException : Java.Lang.Exception
    {
        public OperationFailureException(RFIDResults results, string statusDescription, string vendorMessage)
            : base(statusDescription)
        {
            Results = results;
            StatusDescription = statusDescription;
            VendorMessage = vendorMessage;
        }

        public RFIDResults Results { get; }

        public string StatusDescription { get; }

        public string VendorMessage { get; }
    }

    public partial class Readers : Java.Lang.Object
    {
        private static readonly List<IRFIDReaderEventHandler> handlers = new List<IRFIDReaderEventHandler>();

        public Readers(Context context, ENUM_TRANSPORT transport)
        {
            Transport = transport;
        }

        public ENUM_TRANSPORT Transport { get; }

        /// <summary>
        /// The readers reachable over this transport: none on the host.
        /// </summary>
        public IList<ReaderDevice> AvailableRFIDReaderList => new List<ReaderDevice>();

        public static void Attach(IRFIDReaderEventHandler handler) => handlers.Add(handler);

        public static void Deattach(IRFIDReaderEventHandler handler) => handlers.Remove(handler);

        public partial interface IRFIDReaderEventHandler
        {
            void RFIDReaderAppeared(ReaderDevice readerDevice);

            void RFIDReaderDisappeared(ReaderDevice readerDevice);
        }
    }

    public partial class ReaderDevice : Java.Lang.Object
    {
        public ReaderDevice(string name, RFIDReader reader)
        {
            Name = name;
            RFIDReader = reader;
        }

        public string Name { get; }

        public RFIDReader RFIDReader { get; }
    }

    /// <summary>
    /// A reader; it connects only when it is attached, which on the host it never is.
    /// </summary>
    public partial class RFIDReader : Java.Lang.Object
    {
        public string HostName { get; set; }

        public bool IsConnected { get; private set; }

        public ReaderConfig Config { get; } = new ReaderConfig();

        public Events Events { get; } = new Events();

        public Actions Actions { get; } = new Actions();

        public ReaderCapabilities ReaderCapabilities { get; } = new ReaderCapabilities();

        public void Connect() => throw new OperationFailureException(RFIDResults.RfidCommOpenError, "Connection failed", "Reader not attached");

        public void Disconnect() => IsConnected = false;
    }

    public partial class ReaderConfig : Java.Lang.Object
    {
        public Antennas Antennas { get; } = new Antennas();

        public TagStorageSettings TagStorageSettings { get; } = new TagStorageSettings();

        public TriggerInfo.StopTriggerInfo StopTrigger { get; set; }

        public DYNAMIC_POWER_OPTIMIZATION DPOState { get; set; }

        public BATCH_MODE BatchMode { get; private set; }

        public ENUM_TRIGGER_MODE TriggerMode { get; private set; }

        public void SetBatchMode(BATCH_MODE mode) => BatchMode = mode;

        public void SetTriggerMode(ENUM_TRIGGER_MODE mode, bool serial) => TriggerMode = mode;
    }

    public partial class Antennas : Java.Lang.Object
    {
        private readonly Dictionary<int, AntennaRfConfig> rfConfigs = new Dictionary<int, AntennaRfConfig>();
        private readonly Dictionary<int, SingulationControl> singulation = new Dictionary<int, SingulationControl>();

        public AntennaRfConfig GetAntennaRfConfig(int antennaId) => rfConfigs.TryGetValue(antennaId, out var config) ? config : new AntennaRfConfig();

        public void SetAntennaRfConfig(int antennaId, AntennaRfConfig config) => rfConfigs[antennaId] = config;

        public SingulationControl GetSingulationControl(int antennaId) => singulation.TryGetValue(antennaId, out var control) ? control : new SingulationControl();

        public void SetSingulationControl(int antennaId, SingulationControl control) => singulation[antennaId] = control;

        public partial class AntennaRfConfig : Java.Lang.Object
        {
            public long RfModeTableIndex { get; private set; }

            public int TransmitPowerIndex { get; set; }

            public void SetrfModeTableIndex(long index) => RfModeTableIndex = index;
        }

        public partial class SingulationControl : Java.Lang.Object
        {
            public SESSION Session { get; set; }

            public SingulationAction Action { get; } = new SingulationAction();

            public partial class SingulationAction : Java.Lang.Object
            {
                public INVENTORY_STATE InventoryState { get; set; }

                public bool PerformStateAwareSingulationAction { get; private set; }

                public void SetPerformStateAwareSingulationAction(bool value) => PerformStateAwareSingulationAction = value;
            }
        }
    }

    public partial class TagStorageSettings : Java.Lang.Object
    {
        public TAG_FIELD[] TagFields { get; private set; } = new TAG_FIELD[0];

        public void SetTagFields(TAG_FIELD[] fields) => TagFields = fields;
    }

    public partial class TriggerInfo : Java.Lang.Object
    {
        public StopTriggerInfo StopTrigger { get; } = new StopTriggerInfo();

        public partial class StopTriggerInfo : Java.Lang.Object
        {
            public STOP_TRIGGER_TYPE TriggerType { get; set; }

            public NumAttemptsInfo NumAttempts { get; } = new NumAttemptsInfo();
        }

        public partial class NumAttemptsInfo : Java.Lang.Object
        {
            public short N { get; private set; }

            public int Timeout { get; set; }

            public void SetN(short n) => N = n;
        }
    }

    public partial class ReaderCapabilities : Java.Lang.Object
    {
        /// <summary>
        /// The transmit power levels the reader offers; none until a reader is connected.
        /// </summary>
        public int[] GetTransmitPowerLevelValues() => new int[0];
    }

    public partial class Events : Java.Lang.Object
    {
        private readonly List<IRfidEventsListener> listeners = new List<IRfidEventsListener>();

        public bool HandheldEvent { get; private set; }
        public bool TagReadEvent { get; private set; }
        public bool AttachTagDataWithReadEvent { get; private set; }
        public bool InventoryStartEvent { get; private set; }
        public bool InventoryStopEvent { get; private set; }
        public bool OperationEndSummaryEvent { get; private set; }
        public bool ReaderDisconnectEvent { get; private set; }

        public void AddEventsListener(IRfidEventsListener listener) => listeners.Add(listener);

        public void SetHandheldEvent(bool value) => HandheldEvent = value;
        public void SetTagReadEvent(bool value) => TagReadEvent = value;
        public void SetAttachTagDataWithReadEvent(bool value) => AttachTagDataWithReadEvent = value;
        public void SetInventoryStartEvent(bool value) => InventoryStartEvent = value;
        public void SetInventoryStopEvent(bool value) => InventoryStopEvent = value;
        public void SetOperationEndSummaryEvent(bool value) => OperationEndSummaryEvent = value;
        public void SetReaderDisconnectEvent(bool value) => ReaderDisconnectEvent = value;
    }

    public partial class Actions : Java.Lang.Object
    {
        public InventoryActions Inventory { get; } = new InventoryActions();

        /// <summary>
        /// The tags read since the last call, up to count; none are ever read on the host.
        /// </summary>
        public TagData[] GetReadTags(int count) => new TagData[0];

        public partial class InventoryActions : Java.Lang.Object
        {
            public bool IsRunning { get; private set; }

            public void Perform() => IsRunning = true;

            public void Stop() => IsRunning = false;
        }
    }

    public partial class TagData : Java.Lang.Object
    {
        public string TagID { get; set; }

        public short PeakRSSI { get; set; }
    }

    public partial interface IRfidEventsListener
    {
        void EventReadNotify(RfidReadEvents rfidReadEvents);

        void EventStatusNotify(RfidStatusEvents rfidStatusEvents);
    }

    public partial class RfidReadEvents : Java.Lang.Object
    {
    }

    public partial class RfidStatusEvents : Java.Lang.Object
    {
        public RfidStatusEvents(StatusEventData statusEventData)
        {
            StatusEventData = statusEventData;
        }

        public StatusEventData StatusEventData { get; }
    }

    public partial class StatusEventData : Java.Lang.Object
    {
        public STATUS_EVENT_TYPE StatusEventType { get; set; }

        public HandheldTriggerData HandheldTriggerEventData { get; set; }

        public partial class HandheldTriggerData : Java.Lang.Object
        {
            public HANDHELD_TRIGGER_EVENT_TYPE HandheldEvent { get; set; }
        }
    }
}
