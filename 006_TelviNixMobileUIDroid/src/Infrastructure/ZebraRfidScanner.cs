/*
 * Connects the app's RFID scanner interface to a Zebra RFID reader and turns the reader's events
 * into tag callbacks. Connect runs on a background thread: it finds exactly one reader, over
 * Bluetooth or the service serial transport depending on the saved hardware type, connects with
 * Polly retries, then configures events, antenna power, singulation, tag storage and stop
 * triggers. The reader device and the Readers discovery object are static, so every instance
 * shares them. Tag reads go into a dictionary keyed by tag ID. In multi-scan mode each newly seen
 * tag is pushed to the scan handler as it arrives; in single-scan mode only the strongest tag is
 * delivered when the inventory stops. Nothing is delivered until SetScanHandler supplies a
 * handler.
 */
using System;
using System.Collections.Concurrent;
using Com.Zebra.Rfid.Api3;
using Polly;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Extends Java.Lang.Object so the instance can be handed to the Java reader API as both the
    /// reader appear/disappear handler and the read/status events listener.
    /// </summary>
    public class ZebraRfidScanner : Java.Lang.Object, IRfidScanner, Readers.IRFIDReaderEventHandler, IRfidEventsListener
    {
        private readonly ILogger logger;
        private readonly IEventTracker eventTracker;
        private readonly IPreferencesManager preferencesManager;
        /// <summary>
        /// Holds the tags seen in the current inventory, keyed by tag ID. It is cleared when an
        /// inventory starts, when one stops, and when the scan handler is set to null.
        /// </summary>
        private readonly ConcurrentDictionary<string, RfidTag> uniqueTagsScanned;
        /// <summary>
        /// Replaced as a whole by Connect. Trigger mode, multi-scan behaviour and the per-screen
        /// power percentage are all read from it.
        /// </summary>
        private RfidScannerOptions currentOptions;
        /// <summary>
        /// Static, so discovery state is shared by all instances. FindRfidReaderDevice replaces it
        /// each time it runs a discovery.
        /// </summary>
        static Readers readers;
        /// <summary>
        /// Static. It is set either by discovery or by the RFIDReaderAppeared callback, and once
        /// set, FindRfidReaderDevice does not search again.
        /// </summary>
        private static ReaderDevice rfidReaderDevice;
        /// <summary>
        /// Null until a device has been found, so every member that uses it checks IsConnected or
        /// uses null-conditional access.
        /// </summary>
        private RFIDReader rfidReader => rfidReaderDevice?.RFIDReader;
        private Action<List<Tag>> onTagScan;
        /// <summary>
        /// Caches the highest valid transmit power index. Zero means it has not been read yet;
        /// Disconnect resets it to zero so the next connected reader is queried again.
        /// </summary>
        private int powerLevelIndexCount;
        /// <summary>
        /// The last power index that was applied, so repeated requests for the same level can be
        /// skipped. It is set to -1 after each connect to force the next request through.
        /// </summary>
        private int currentPowerLevelIndex;
        /// <summary>
        /// True only while a Connect call is running. A Connect that arrives during that time does
        /// not start a second connection.
        /// </summary>
        private bool isConnecting;
        private ZebraBarcodeScanner barcodeScanner;
        /// <summary>
        /// Options passed to Connect while another Connect was still running; the last such call
        /// wins. They are applied once the running connection finishes.
        /// </summary>
        private RfidScannerOptions settingsToCompareAfterConnecting;

        public bool DisplaySwitchScanTypeMenuItem =>
            preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.IntegratedRfid ||
            preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.SerialRfid;

        /// <summary>
        /// Same condition as DisplaySwitchScanTypeMenuItem. It selects the serial transport, is
        /// passed to SetTriggerMode, and blocks StartScan and StopScan outside RFID mode.
        /// </summary>
        private bool ConnectsOverSerial =>
            preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.IntegratedRfid ||
            preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.SerialRfid;

        /// <summary>
        /// Returns a new object filled from the stored options, so changing the returned object
        /// does not alter the options this class uses.
        /// </summary>
        public RfidScannerOptions CurrentOptions => new RfidScannerOptions
        {
            AllowMultiScan = currentOptions.AllowMultiScan,
            PreferredScannerMode = currentOptions.PreferredScannerMode,
            RequiredScannerMode = currentOptions.RequiredScannerMode,
            ScreenSettingsKey = currentOptions.ScreenSettingsKey,
        };

        public bool CanAdjustPowerLevel => true;

        public bool HasHardwareBarcodeScanner => true;

        /// <summary>
        /// False when no device has been found, because rfidReader is then null.
        /// </summary>
        public bool IsConnected => rfidReader != null && rfidReader.IsConnected;

        public Action<ScannerAppearance> OnScannerAppearanceChanged { get; set; }

        public Action<bool> OnScannerConnectionChanged { private get; set; }

        public Action OnScannerConnectAttemptCompleted { private get; set; }

        /// <summary>
        /// Attaches to Readers before any reader is looked for, so appear and disappear
        /// notifications reach this instance. The default options are single-scan RFID mode.
        /// </summary>
        public ZebraRfidScanner(ILogger logger, IEventTracker eventTracker, IPreferencesManager preferencesManager)
        {
            this.logger = logger;
            this.preferencesManager = preferencesManager;
            this.eventTracker = eventTracker;
            uniqueTagsScanned = new ConcurrentDictionary<string, RfidTag>();

            Readers.Attach(this);

            currentOptions = new RfidScannerOptions
            {
                AllowMultiScan = false,
                PreferredScannerMode = ScannerType.Rfid
            };
        }

        public async Task<bool> Connect(RfidScannerOptions options)
        {
            // A call that arrives during another connection stores its options for the running
            // call to apply afterwards, and returns false without waiting.
            if (isConnecting)
            {
                settingsToCompareAfterConnecting = options;
                return false;
            }

            settingsToCompareAfterConnecting = null;
            isConnecting = true;
            // Discovery, connection and configuration block on the reader, so they run on a
            // thread-pool thread and are awaited.
            await Task.Run(() =>
            {
                // With no device, the lambda returns early and the method falls through to return
                // IsConnected, which is false because rfidReader is null.
                if (!FindRfidReaderDevice())
                {
                    return;
                }

                // Worked out before currentOptions is overwritten. A first connection always
                // counts as a mode change, so the trigger mode is always set after a fresh
                // connect.
                var triggerModeChanged = !IsConnected || options.ScannerMode != currentOptions.ScannerMode;

                currentOptions = options;
                // A fresh connection is fully configured inside ConnectRfidReader. An existing
                // connection only has the power level and stop triggers for the new screen
                // re-applied.
                if (!IsConnected)
                {
                    ConnectRfidReader();
                    OnScannerConnectionChanged?.Invoke(IsConnected);
                }
                else
                {
                    logger.Verbose("Already connected to RFID reader. Skipping connection request.");
                    SetAntennaPowerLevelUsingPercentage(preferencesManager.GetRfidPowerPercentage(currentOptions.ScreenSettingsKey));
                    SetStartStopTriggers(currentOptions.AllowMultiScan);
                }

                if (IsConnected)
                {
                    // On the Bluetooth hardware type the shared barcode scanner instance is
                    // fetched lazily and connected alongside the reader.
                    if (preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.BluetoothRfid)
                    {
                        if (barcodeScanner == null)
                        {
                            barcodeScanner = ZebraBarcodeScanner.GetInstance();
                        }

                        barcodeScanner.Connect();
                    }

                    if (triggerModeChanged)
                    {
                        SetTriggerMode();
                    }
                }
            });

            // Applies options queued by overlapping Connect calls. The trigger mode is always
            // re-set, while stop triggers and power are only re-set when multi-scan or the screen
            // key differ from the options just used.
            if (IsConnected && settingsToCompareAfterConnecting != null)
            {
                logger.Verbose("Adjusting RFID options from prior page after connection");
                var previousOptions = currentOptions;
                currentOptions = settingsToCompareAfterConnecting ?? currentOptions;
                SetTriggerMode();
                if (settingsToCompareAfterConnecting?.AllowMultiScan != previousOptions.AllowMultiScan)
                {
                    SetStartStopTriggers(currentOptions.AllowMultiScan);
                }

                if (settingsToCompareAfterConnecting?.ScreenSettingsKey != previousOptions.ScreenSettingsKey)
                {
                    SetAntennaPowerLevelUsingPercentage(preferencesManager.GetRfidPowerPercentage(currentOptions.ScreenSettingsKey));
                }
            }

            // Cleared only after the queued options have been applied, so a Connect arriving
            // before this point is still queued rather than started.
            isConnecting = false;
            OnScannerConnectAttemptCompleted?.Invoke();
            return IsConnected;
        }

        /// <summary>
        /// Maps the scanner mode to the reader's trigger mode. Barcode mode enables the barcode
        /// scanner and RFID mode disables it; any other mode, or null options, changes nothing.
        /// Errors are logged, never thrown.
        /// </summary>
        private void SetTriggerMode()
        {
            try
            {
                logger.Verbose("Setting trigger mode");
                switch (currentOptions?.ScannerMode)
                {
                    case ScannerType.Barcode:
                        rfidReader.Config?.SetTriggerMode(ENUM_TRIGGER_MODE.BarcodeMode, ConnectsOverSerial);

                        barcodeScanner?.ActiveScanner?.EnableScanner();

                        break;
                    case ScannerType.Rfid:
                        rfidReader.Config?.SetTriggerMode(ENUM_TRIGGER_MODE.RfidMode, ConnectsOverSerial);

                        barcodeScanner?.ActiveScanner?.DisableScanner();

                        break;
                }
            }
            catch (InvalidUsageException iuEx)
            {
                logger.Error("InvalidUsageException setting RFID scanner mode: " + iuEx.Info, iuEx);
            }
            catch (OperationFailureException ofEx)
            {
                logger.Error($"OperationFailureException setting RFID scanner mode: {ofEx.Results}", ofEx);
            }
            catch (Exception ex)
            {
                logger.Error("Exception setting RFID scanner mode", ex);
            }
        }

        /// <summary>
        /// Searches only when no device is cached. Bluetooth uses the Bluetooth transport and the
        /// integrated and serial types use ServiceSerial; any other hardware type finds nothing and
        /// returns false.
        /// </summary>
        private bool FindRfidReaderDevice()
        {
            if (rfidReaderDevice == null)
            {
                if (preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.BluetoothRfid)
                {
                    rfidReaderDevice = FindRfidReaderDevice(ENUM_TRANSPORT.Bluetooth);
                }
                else if (ConnectsOverSerial)
                {
                    rfidReaderDevice = FindRfidReaderDevice(ENUM_TRANSPORT.ServiceSerial);
                }

                if (rfidReaderDevice == null)
                {
                    logger.Verbose("Could not find an RFID reader device to connect to. Aborting.");
                }
            }

            return rfidReaderDevice != null;
        }


        /// <summary>
        /// Builds a new static Readers for the transport and accepts a device only when exactly one
        /// reader is available. With none or several, it warns and returns null. On an exception it
        /// disposes and clears readers and returns null.
        /// </summary>
        private ReaderDevice FindRfidReaderDevice(ENUM_TRANSPORT communicationProtocol)
        {
            if (communicationProtocol != ENUM_TRANSPORT.ServiceSerial && communicationProtocol != ENUM_TRANSPORT.Bluetooth)
            {
                throw new ArgumentOutOfRangeException(nameof(communicationProtocol));
            }

            logger.Verbose($"Finding RFID reader device using protocol: {communicationProtocol}");
            try
            {
                readers = new Readers(global::Android.App.Application.Context, communicationProtocol);

                var rfidReaders = readers.AvailableRFIDReaderList;
                if (rfidReaders.HasSingleItem())
                {
                    logger.Verbose($"Found RFID reader device using protocol: {communicationProtocol}");
                    return rfidReaders.First();
                }

                logger.Warn($"Could not connect to RFID reader device using {communicationProtocol}. Please disconnect / connect all but 1");
            }
            catch (Exception)
            {
                readers?.Dispose();
                readers = null;
            }

            return null;
        }

        /// <summary>
        /// Resets the cached power count and clears the scan handler, which also clears stored tags
        /// and the barcode handler. It then disconnects the barcode scanner before the reader.
        /// Failures are logged and swallowed.
        /// </summary>
        public void Disconnect()
        {
            logger.Verbose("RFID: Disconnecting reader " + rfidReader?.HostName);
            try
            {
                powerLevelIndexCount = 0;
                SetScanHandler(null);
                barcodeScanner?.Disconnect();

                rfidReader?.Disconnect();
            }
            catch (InvalidUsageException iuEx)
            {
                logger.Error("RFID Error disconnecting: " + iuEx.Info, iuEx);
            }
            catch (OperationFailureException ofEx)
            {
                logger.Error($"RFID OperationFailureException during disconnect: {ofEx.Results}", ofEx);
            }
            catch (Exception ex)
            {
                logger.Error("RFID Error disconnecting", ex);
            }
        }

        private void ConnectRfidReader()
        {
            try
            {
                // Polly's Retry(3) allows up to four attempts in all, and it retries only
                // OperationFailureException with RfidCommOpenError. Any other failure goes
                // straight to the catch blocks below.
                var retryPolicy = Policy
                    .Handle<OperationFailureException>(ex => ex.Results == RFIDResults.RfidCommOpenError)
                    .Retry(3);
                retryPolicy.Execute(() =>
                {
                    logger.Verbose("Attempting to connect to RFID reader");
                    rfidReader.Connect();
                    // Reset before configuring so that SetAntennaPowerLevel does not skip the
                    // first power request because it matches a stale index from an earlier
                    // connection.
                    currentPowerLevelIndex = -1;
                    ConfigureRfidReader();
                });
            }
            catch (InvalidUsageException iuEx)
            {
                logger.Error("Error attempting to connect to RFID reader: " + iuEx.Info, iuEx);
            }
            catch (OperationFailureException ofEx)
            {
                logger.Error($"Error attempting to connect to RFID reader: {ofEx.Results}", ofEx);
            }
            catch (Exception ex)
            {
                logger.Error("Unknown error attempting to connect to RFID reader", ex);
            }
            finally
            {
                logger.Verbose(IsConnected ? "Connected to RFID reader" : "Could not connect to RFID reader");
            }
        }

        /// <summary>
        /// Registers this instance as the events listener and enables the status events that
        /// EventStatusNotify handles. Because tag data is not attached to read events,
        /// EventReadNotify has to fetch the tags itself.
        /// </summary>
        private void ConfigureRfidReader()
        {
            if (IsConnected)
            {
                logger.Verbose("Configuring RFID reader");
                try
                {
                    rfidReader.Events.AddEventsListener(this);

                    // HandheldEvent notifications to host on handheld trigger press or release 
                    rfidReader.Events.SetHandheldEvent(true);
                    // TagReadEvent notification simply means tags are in view of the antenna
                    rfidReader.Events.SetTagReadEvent(true);
                    // tag event with tag data (RSSI, tag ID, etc.)
                    rfidReader.Events.SetAttachTagDataWithReadEvent(false);
                    // Scan Events
                    rfidReader.Events.SetInventoryStartEvent(true);
                    // Inventory start and stop events drive the clearing of stored tags and the
                    // single-scan delivery in EventStatusNotify.
                    rfidReader.Events.SetInventoryStopEvent(true);

                    rfidReader.Events.SetOperationEndSummaryEvent(false);
                    // The disconnect event is turned into OnScannerConnectionChanged(false).
                    rfidReader.Events.SetReaderDisconnectEvent(true);

                    // Power is set first. An exception in any step skips the remaining ones,
                    // including the stop triggers and the Bluetooth settings.
                    SetAntennaPowerLevelUsingPercentage(preferencesManager.GetRfidPowerPercentage(currentOptions.ScreenSettingsKey));
                    SetAntennaSingulation();
                    SetTagStorageFields();

                    SetStartStopTriggers(currentOptions.AllowMultiScan);

                    // Batch mode and dynamic power optimization are turned off only for the
                    // Bluetooth hardware type.
                    if (preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.BluetoothRfid)
                    {
                        // Set Zebra Bluetooth RFID Configuration
                        rfidReader.Config.SetBatchMode(BATCH_MODE.Disable);
                        rfidReader.Config.DPOState = DYNAMIC_POWER_OPTIMIZATION.Disable;
                    }

                    logger.Verbose("Finished configuring RFID reader");
                }
                catch (InvalidUsageException iuEx)
                {
                    logger.Error("RFID InvalidUsageException connecting: " + iuEx.Info, iuEx);
                }
                catch (OperationFailureException ofEx)
                {
                    logger.Error($"RFID OperationFailureException connecting: {ofEx.Results}", ofEx);
                }
                catch (Exception ex)
                {
                    logger.Error("RFID exception connecting", ex);
                }
            }
            else
            {
                logger.Warn("Could not configure RFID reader. Not connected.");
            }
        }

        /// <summary>
        /// Clamps the percentage to 1..100, then scales it to a power index. For example, 50% with
        /// a highest index of 300 gives 150, and 33% of 299 gives 98.67, which Convert.ToInt32
        /// rounds to 99. When disconnected the count is 0, so the index is 0.
        /// </summary>
        private void SetAntennaPowerLevelUsingPercentage(int powerLevelPercent)
        {
            // Get the max scan levels
            if (powerLevelPercent > 100)
            {
                powerLevelPercent = 100;
            }
            else if (powerLevelPercent <= 0)
            {
                powerLevelPercent = 1;
            }

            int totalPowerLevels = GetPowerLevelCount();
            // ConvertedPercent is the percent (0 to 1.0) times the total power levels
            var powerLevelIndex = Convert.ToInt32(powerLevelPercent * .01 * totalPowerLevels);

            SetAntennaPowerLevel(powerLevelIndex);
        }

        /// <summary>
        /// Skips the request when disconnected or when the index equals the last applied one. The
        /// requested index is stored before it is clamped to 0..GetPowerLevelCount, so asking for
        /// 500 stores 500 but applies the maximum. Only antenna 1 is configured, and RF mode table
        /// index 0 is used.
        /// </summary>
        private void SetAntennaPowerLevel(int powerLevelIndex)
        {
            if (IsConnected && powerLevelIndex != currentPowerLevelIndex)
            {
                try
                {
                    currentPowerLevelIndex = powerLevelIndex;
                    logger.Verbose($"Setting RFID power level to {powerLevelIndex}");

                    var controlSettings = rfidReader.Config.Antennas.GetAntennaRfConfig(1);
                    controlSettings.SetrfModeTableIndex(0);

                    int max = GetPowerLevelCount();
                    if (powerLevelIndex < 0)
                    {
                        powerLevelIndex = 0;
                    }
                    else if (powerLevelIndex > max)
                    {
                        powerLevelIndex = max;
                    }

                    controlSettings.TransmitPowerIndex = powerLevelIndex;
                    rfidReader.Config.Antennas.SetAntennaRfConfig(1, controlSettings);
                }
                catch (InvalidUsageException iuEx)
                {
                    logger.Error("RFID InvalidUsageException setting antenna config: " + iuEx.Info, iuEx);
                }
                catch (OperationFailureException ofEx)
                {
                    logger.Error($"RFID OperationFailureException setting antenna config: {ofEx.Results}", ofEx);
                }
                catch (Exception ex)
                {
                    logger.Error("RFID exception setting antenna config", ex);
                }
            }
        }

        /// <summary>
        /// Configures antenna 1 for session S0 with inventory state A and state-aware singulation
        /// turned off.
        /// </summary>
        private void SetAntennaSingulation()
        {
            if (IsConnected)
            {
                try
                {
                    var s1SingulationControl = rfidReader.Config.Antennas.GetSingulationControl(1);
                    s1SingulationControl.Session = SESSION.SessionS0;
                    s1SingulationControl.Action.InventoryState = INVENTORY_STATE.InventoryStateA;
                    s1SingulationControl.Action.SetPerformStateAwareSingulationAction(false);
                    rfidReader.Config.Antennas.SetSingulationControl(1, s1SingulationControl);
                }
                catch (InvalidUsageException iuEx)
                {
                    logger.Error("RFID InvalidUsageException setting antenna config: " + iuEx.Info, iuEx);
                }
                catch (OperationFailureException ofEx)
                {
                    logger.Error($"RFID OperationFailureException setting antenna config: {ofEx.Results}", ofEx);
                }
                catch (Exception ex)
                {
                    logger.Error("RFID exception setting antenna config", ex);
                }
            }
        }

        /// <summary>
        /// Stores peak RSSI and seen count with each tag; PeakRSSI is what single-scan mode uses to
        /// rank tags. There is no catch here, so errors reach the caller's handlers.
        /// </summary>
        private void SetTagStorageFields()
        {
            if (IsConnected)
            {
                rfidReader.Config.TagStorageSettings.SetTagFields(new[]
                {
                    TAG_FIELD.PeakRssi,
                    TAG_FIELD.TagSeenCount
                });
            }
        }

        /// <summary>
        /// Multi-scan uses an immediate stop trigger, so tags are reported as fast as possible and
        /// the inventory runs until StopScan. Single scan stops after 10 attempts or a 1000
        /// timeout. Any OperationFailureException is retried, allowing up to four attempts; a final
        /// failure is logged and sent to the event tracker.
        /// </summary>
        private void SetStartStopTriggers(bool allowMultiScan)
        {
            if (IsConnected)
            {
                try
                {
                    var retryPolicy = Policy
                        .Handle<OperationFailureException>()
                        .Retry(3);
                    retryPolicy.Execute(() =>
                    {
                        if (allowMultiScan)
                        {
                            var infinateStartTriggerInfo = new TriggerInfo();
                            infinateStartTriggerInfo.StopTrigger.TriggerType = STOP_TRIGGER_TYPE.StopTriggerTypeImmediate;
                            // To recieve tags as fast as possible, we'll use 
                            // an immediate stop and no time delay start
                            rfidReader.Config.StopTrigger = infinateStartTriggerInfo.StopTrigger;
                        }
                        else
                        {
                            var singleScanTriggerInfo = new TriggerInfo();
                            singleScanTriggerInfo.StopTrigger.TriggerType = STOP_TRIGGER_TYPE.StopTriggerTypeNAttemptsWithTimeout;
                            singleScanTriggerInfo.StopTrigger.NumAttempts.SetN(10);
                            singleScanTriggerInfo.StopTrigger.NumAttempts.Timeout = 1000;
                            rfidReader.Config.StopTrigger = singleScanTriggerInfo.StopTrigger;
                        }
                    });
                }
                catch (InvalidUsageException iuEx)
                {
                    logger.Error("Error attempting to set RFID StartStopTriggers: " + iuEx.Info, iuEx);
                }
                catch (OperationFailureException ofEx)
                {
                    logger.Error($"OperationFailureException attempting to connect to RFID reader. Results: {ofEx.Results}", ofEx);
                    eventTracker.TrackException(ofEx, new Dictionary<string, string>
                    {
                        { "StatusDescription", ofEx.StatusDescription },
                        { "VendorMessage", ofEx.VendorMessage },
                        { "RfidResults", ofEx.Results.ToString() },
                    });
                }
                catch (Exception ex)
                {
                    logger.Error("Unknown error attempting to set RFID StartStopTriggers", ex);
                }
                finally
                {
                    logger.Verbose(IsConnected ? "Connected to RFID reader" : "Could not connect to RFID reader");
                }
            }
        }

        /// <summary>
        /// Returns false when disconnected, or when a serially connected reader is not in RFID
        /// mode. True means the inventory was started without an exception; results arrive later
        /// through the event callbacks.
        /// </summary>
        public async Task<bool> StartScan()
        {
            if (!IsConnected)
            {
                return false;
            }

            if (currentOptions.ScannerMode != ScannerType.Rfid && ConnectsOverSerial)
            {
                return false;
            }

            try
            {
                if (IsConnected)
                {
                    await Task.Run(() =>
                    {
                        // Runs on the thread pool because Perform blocks on the reader.
                        rfidReader.Actions.Inventory.Perform();
                    });
                }

                return true;
            }
            catch (InvalidUsageException iuEx)
            {
                logger.Error("RFID InvalidUsageException error starting inventory " + iuEx.Info, iuEx);
            }
            catch (OperationFailureException ofEx)
            {
                logger.Error($"RFID OperationFailureException error starting inventory: {ofEx.Results}", ofEx);
            }
            catch (Exception ex)
            {
                logger.Error("RFID Exception starting inventory", ex);
            }

            return false;
        }

        public async Task StopScan()
        {
            // Uses the same mode guard as StartScan. When disconnected nothing is done and nothing
            // is logged.
            if (currentOptions.ScannerMode != ScannerType.Rfid && ConnectsOverSerial)
            {
                return;
            }

            try
            {
                if (IsConnected)
                {
                    await Task.Run(() =>
                    {
                        rfidReader?.Actions.Inventory.Stop();
                    });
                }
            }
            catch (InvalidUsageException iuEx)
            {
                logger.Error("RFID InvalidUsageException error stopping inventory " + iuEx.Info, iuEx);
            }
            catch (OperationFailureException ofEx)
            {
                logger.Error($"RFID OperationFailureException error stopping inventory: {ofEx.Results}", ofEx);
            }
            catch (Exception ex)
            {
                logger.Error("RFID Exception stopping inventory", ex);
            }
        }

        /// <summary>
        /// Does nothing without a scan handler. Otherwise it fetches up to 100 read tags, adds
        /// unseen IDs to the dictionary and updates the RSSI of known ones. Tags without an ID are
        /// ignored.
        /// </summary>
        public void EventReadNotify(RfidReadEvents rfidReadEvents)
        {
            if (onTagScan == null)
            {
                return;
            }

            // Get just the tags that were read from the event
            var tags = rfidReader.Actions.GetReadTags(100);
            if (tags != null)
            {
                List<RfidTag> convertedTags = new List<RfidTag>();
                foreach (var tag in tags.Where(t => t != null))
                {
                    if (tag.TagID.HasValue())
                    {
                        uniqueTagsScanned.AddOrUpdate(
                            tag.TagID,
                            key =>
                            {
                                // Only tags first seen in this inventory are collected for the
                                // callback. For example, reads of A and B followed by reads of A
                                // and C produce [A, B], then [C].
                                var rfidTag = new RfidTag { Value = tag.TagID, RSSI = tag.PeakRSSI, EntryMethod = EntryMethod.Scanned };
                                convertedTags.Add(rfidTag);
                                return rfidTag;
                            },
                            (key, val) =>
                            {
                                // Modify the exisitng tag in place to avoid dealing with threads
                                val.RSSI = tag.PeakRSSI;
                                return val;
                            });
                    }
                }

                // In single-scan mode nothing is delivered here; the strongest tag is sent when
                // the inventory stop event arrives.
                if (currentOptions.AllowMultiScan && convertedTags.Any())
                {
                    onTagScan?.Invoke(convertedTags.Select(p => (Tag)p).ToList());
                }
            }
        }

        /// <summary>
        /// The async void event callback starts a scan on trigger press and stops it on release.
        /// Since events may come from the reader's thread, exceptions not caught in StartScan or
        /// StopScan are not returned to any caller.
        /// </summary>
        public async void EventStatusNotify(RfidStatusEvents rfidStatusEvents)
        {
            if (rfidStatusEvents.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.HandheldTriggerEvent)
            {
                if (rfidStatusEvents.StatusEventData.HandheldTriggerEventData.HandheldEvent == HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerPressed)
                {
                    logger.Verbose("RFID Device trigger pressed");
                    await StartScan();
                }

                if (rfidStatusEvents.StatusEventData.HandheldTriggerEventData.HandheldEvent == HANDHELD_TRIGGER_EVENT_TYPE.HandheldTriggerReleased)
                {
                    logger.Verbose("RFID Device trigger released");
                    await StopScan();
                }
            }

            if (rfidStatusEvents.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.InventoryStartEvent)
            {
                // Each inventory starts with an empty set, so a tag seen in an earlier inventory
                // counts as new again.
                uniqueTagsScanned.Clear();
                logger.Verbose("Starting RFID scan...");
            }

            if (rfidStatusEvents.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.InventoryStopEvent)
            {
                logger.Verbose("Stopping RFID scan...");

                if (!currentOptions.AllowMultiScan && uniqueTagsScanned.Count > 0)
                {
                    // Picks the tag with the highest RSSI. For example, A at -60 and B at -45
                    // gives B, because -45 is larger.
                    var convertedTag = uniqueTagsScanned.OrderByDescending(p => p.Value.RSSI).Select(p => p.Value)
                        .FirstOrDefault();
                    if (convertedTag != null)
                    {
                        onTagScan?.Invoke(new List<Tag> {convertedTag});
                    }
                }

                // Cleared in both modes so the next inventory starts empty.
                uniqueTagsScanned.Clear();
            }

            if (rfidStatusEvents.StatusEventData.StatusEventType == STATUS_EVENT_TYPE.DisconnectionEvent)
            {
                logger.Verbose("RFID reader disconnected");
                OnScannerConnectionChanged?.Invoke(false);
            }
        }

        public void RFIDReaderAppeared(ReaderDevice readerDevice)
        {
            logger.Verbose("RFID reader appeared");
            // Caching the device here lets the next FindRfidReaderDevice skip discovery.
            rfidReaderDevice = readerDevice;
            OnScannerAppearanceChanged?.Invoke(ScannerAppearance.Appeared);
        }

        public void RFIDReaderDisappeared(ReaderDevice readerDevice)
        {
            logger.Verbose("RFID reader disappeared");
            OnScannerAppearanceChanged?.Invoke(ScannerAppearance.Disappeared);
            // Listeners are told about the disappearance before the disconnect runs.
            Disconnect();
        }

        /// <summary>
        /// A null handler also clears stored tags. The handler is forwarded to the barcode scanner,
        /// so barcode reads arrive through the same callback as RFID tags.
        /// </summary>
        public void SetScanHandler(Action<List<Tag>> onTagScanHandler)
        {
            if (onTagScanHandler == null)
            {
                uniqueTagsScanned.Clear();
            }

            onTagScan = onTagScanHandler;
            barcodeScanner?.SetBarcodeScanHandle(onTagScan);
        }

        /// <summary>
        /// Takes a raw power index from 0 to GetPowerLevelCount, not a percentage.
        /// </summary>
        public void SetPowerLevel(int powerLevel)
        {
            SetAntennaPowerLevel(powerLevel);
        }

        /// <summary>
        /// Returns the number of transmit power values minus one, which is the highest valid index.
        /// It is read once per connection and cached; when disconnected and not cached, it returns
        /// 0.
        /// </summary>
        public int GetPowerLevelCount()
        {
            if (IsConnected)
            {
                if (powerLevelIndexCount == 0)
                {
                    powerLevelIndexCount = rfidReader.ReaderCapabilities.GetTransmitPowerLevelValues().Length - 1;
                }
            }

            return powerLevelIndexCount;
        }
    }
}
