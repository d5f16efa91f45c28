/*
 * Builds the common base for screen controllers, each of which drives one adapter (a view) through
 * delegates that the constructor attaches to it. The adapter then calls back into the controller
 * for lifecycle events (initialize, refresh, pause, destroy), hardware scans and long presses.
 * Lifecycle handlers keep the network-offline warning and an optional Bluetooth LE RFID reader
 * connection in step with the current settings. A secret-mode debug menu offers crash tests,
 * simulated scans, simulated offline mode and ZPL preview. The base class also provides scan
 * feedback, crash-recovery saving, Bluetooth permission prompts and voice-entry setup for derived
 * controllers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DynamicExpresso;
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Exceptions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// T is the concrete derived controller, so Create can build it by reflection from the adapter
    /// alone.
    /// </summary>
    public abstract class BaseController<TAdapter, T> : IController<TAdapter> where TAdapter : class, IAdapter where T : BaseController<TAdapter, T>
    {
        #region Fields

        private readonly IPreferencesManager preferencesManager;
        private readonly IVibrationProvider vibrationProvider;
        private readonly INavigationProvider navigationProvider;
        private readonly IBluetoothLeProvider bluetoothLeProvider;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly IPermissionService permissionService;
        /// <summary>
        /// Stays null until a derived controller calls InitializeVoiceEntryAsync.
        /// </summary>
        protected VoiceEntryControllerService<IVoiceEntrySupportedAdapter> VoiceEntryService;
        /// <summary>
        /// Lazy, so an ActionManager is created only on the first crash-recovery save.
        /// </summary>
        private readonly Lazy<ActionManager> actionManager = new Lazy<ActionManager>(() => new ActionManager());
        /// <summary>
        /// Holds start times keyed by "event@ControllerType" between StartPerformanceMonitoring and
        /// FinishPerformanceMonitoring.
        /// </summary>
        private readonly Dictionary<string, DateTime> startTimings = new Dictionary<string, DateTime>();

        #endregion

        #region Properties

        public TAdapter Adapter { get; }

        /// <summary>
        /// Captured once at construction, so later changes to the preferences session are not seen
        /// here.
        /// </summary>
        protected AuthenticationSession AuthenticationSession { get; }

        /// <summary>
        /// Read from preferences on every access, never cached.
        /// </summary>
        protected ServerConfiguration ServerConfig => preferencesManager.ServerConfig;

        #endregion

        #region Constructors

        protected BaseController(TAdapter adapter)
        {
            Adapter = adapter;

            //Initialize the controllers needed for all controllers based on this class
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            // All services are resolved before the adapter null check, so a controller built
            // without an adapter still has them.
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            permissionService = IoC.Resolve<IPermissionService>();

            // When the RFID checks fail, bluetoothLeProvider stays null, and later uses guard with
            // null-conditional access.
            if (CanUseBluetoothRfid())
            {
                bluetoothLeProvider = IoC.Resolve<IBluetoothLeProvider>();
            }

            AuthenticationSession = preferencesManager.AuthenticationSession;

            // With no adapter nothing is wired, and the adapter never calls any lifecycle method.
            if (Adapter == null) return;
            // These delegates capture this instance, which keeps the controller alive for as long
            // as the adapter holds them.
            Adapter.OnLongPress = ShowDebugMenu;
            Adapter.InitializeAsync = InitializeAsync;
            Adapter.AfterInitializeAsync = AfterInitializeAsync;
            Adapter.RefreshAsync = RefreshAsync;
            Adapter.PauseAsync = PauseAsync;
            Adapter.DestroyAsync = DestroyAsync;
            Adapter.HardwareScanReceived = HardwareScanReceived;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// The new instance is not returned or stored; it lives on only through the delegates its
        /// constructor attaches to the adapter.
        /// </summary>
        public static void Create(TAdapter adapter)
        {
            // Requires T to have a constructor that accepts a single TAdapter argument.
            Activator.CreateInstance(typeof(T), adapter);
        }

        /// <summary>
        /// Returns an empty dictionary when secret mode is off, so the menu then shows no entries.
        /// </summary>
        protected virtual Dictionary<DebugMenuOption, string> GetDebugMenuOptions()
        {
            var menuOptions = new Dictionary<DebugMenuOption, string>();

            if (preferencesManager.SecretModeEnabled)
            {
                menuOptions.Add(DebugMenuOption.Crash, LocalizableStrings.DebugMenuItemCrash);

                // The scan entries appear only when the screen accepts barcode hardware scans or
                // RFID scans.
                if (((IAdapter)Adapter).AcceptBarcodeHardwareScans.CanScan() || Adapter.AcceptRfidScans.CanScan())
                {
                    menuOptions.Add(DebugMenuOption.SimulateHardwareScan, "Simulate Hardware Scan");
                    menuOptions.Add(DebugMenuOption.AutomateHardwarescan,
                        "Simulate Hardware Scan (Do Not Prefill)");
                }

                if (Adapter is ISimulatedScanHandler)
                {
                    menuOptions.Add(DebugMenuOption.ScanMultiple, "Scan Multiple");
                }

                if (Adapter is IRequireNetworkConnectivity)
                {
                    menuOptions.Add(DebugMenuOption.SimulateOffline, "Toggle Network Offline (Simulated)");
                }

                if (this is IZplPreviewSource previewSource && previewSource.CanPreviewZpl)
                {
                    menuOptions.Add(DebugMenuOption.PreviewZpl, previewSource.ZplMenuLabel);
                }
            }

            return menuOptions;
        }

        /// <summary>
        /// Options without a case do nothing. SendDebugLog can only be reached if an override's
        /// options include it, since the base list never adds it.
        /// </summary>
        protected virtual async Task DebugMenuItemSelected(DebugMenuOption option)
        {
            switch (option)
            {
                case DebugMenuOption.Crash:
                    await CrashApplication();
                    break;
                case DebugMenuOption.SimulateHardwareScan:
                    await SimulateHardwareScan(true);
                    break;
                case DebugMenuOption.AutomateHardwarescan:
                    await SimulateHardwareScan(false);
                    break;
                case DebugMenuOption.ScanMultiple:
                    await SimulateScanMultiple();
                    break;
                case DebugMenuOption.SendDebugLog:
                    await SendDebugLog();
                    break;
                case DebugMenuOption.SimulateOffline:
                    await ToggleOfflineSimulation();
                    break;
                case DebugMenuOption.PreviewZpl:
                    var zplPreviewService = new ZplPreviewService(Adapter, this as IZplPreviewSource);
                    await zplPreviewService.PreviewZpl();
                    break;
            }
        }

        /// <summary>
        /// After the flip, the matching handler runs at once so the warning banner shows the
        /// simulated state without waiting for a real network event.
        /// </summary>
        private async Task ToggleOfflineSimulation()
        {
            networkStatusProvider.ToggleOfflineSimulation();

            if (networkStatusProvider.IsOnline)
            {
                await OnNetworkConnected();
            }
            else
            {
                await OnNetworkDisconnected();
            }
        }

        /// <summary>
        /// When prefill is requested, the modal starts with the last simulated value; otherwise it
        /// opens empty.
        /// </summary>
        private async Task SimulateHardwareScan(bool prefillLastScanValue)
        {
            var input = await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.HardwareScanSimulator,
                new EnterTextOptions
                {
                    Title = LocalizableStrings.TitleSimulateHardwareScan,
                    Instructions = LocalizableStrings.RfidSimulatorInstructions,
                    ImeDoneLabel = LocalizableStrings.LabelScan,
                    DoneLabel = LocalizableStrings.ButtonSimulateScan,
                    InitialValue = prefillLastScanValue ? preferencesManager.LastSimulatedHardwareScan : null
                });

            // Empty input, such as a cancelled modal, is ignored.
            if (input.HasValue())
            {
                await Adapter.SimulateHardwareScan(input);
            }
        }

        private async Task SimulateScanMultiple()
        {
            var input = await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.EnterText,
                new EnterTextOptions
                {
                    Title = LocalizableStrings.TitleEnterMultipleBarcodes,
                    Instructions = LocalizableStrings.EnterMultipleBarcodesInstructions,
                    ImeDoneLabel = LocalizableStrings.LabelScan,
                    DoneLabel = LocalizableStrings.ButtonSimulateScan
                });

            if (input.HasValue())
            {
                await HandleScanMultiple(Adapter as ISimulatedScanHandler, input);
            }
        }

        /// <summary>
        /// Does nothing when the adapter is not an ISimulatedScanHandler or has no OnSimulatedScan
        /// callback.
        /// </summary>
        private static async Task HandleScanMultiple(ISimulatedScanHandler handler, string input)
        {
            if (handler?.OnSimulatedScan == null) return;

            // Segments are not trimmed. For example, "A, B,,C" yields "A", " B", "" and "C", and
            // each is passed on as it stands.
            var barcodes = input.Split(',');

            foreach (var barcode in barcodes)
            {
                // Scans are awaited one at a time, so each finishes before the next begins.
                await handler.OnSimulatedScan(barcode);
            }
        }

        private async Task SendDebugLog()
        {
            // The progress indicator covers both the upload and the toast that shows the returned
            // message.
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var diagnosticService = IoC.Resolve<DiagnosticService>();
                var message = await diagnosticService.SendDebugLog();

                Adapter.ShowToast(message);
            });
        }

        /// <summary>
        /// By default, received hardware scans are ignored; derived controllers override this to
        /// act on them.
        /// </summary>
        protected virtual async Task HardwareScanReceived(string value, TagType tagType)
        {
            await Task.FromResult(true);
        }

        /// <summary>
        /// The scan sound always plays, while vibration is added only when the preference allows
        /// it.
        /// </summary>
        protected void NotifyUser(bool success)
        {
            Sound sound = success ? Sound.ScanSuccess : Sound.ScanFailed;
            Adapter.PlaySound(sound);

            if (!preferencesManager.VibrationEnabled) return;
            
            if (success)
            {
                vibrationProvider.Vibrate();
            }
            else
            {
                vibrationProvider.VibrateFailure();
            }
        }

        /// <summary>
        /// With no argument it falls back to AppData.CurrentAction and returns if that is null. A
        /// given action replaces the current one before saving.
        /// </summary>
        protected void SaveCrashRecovery(BaseAction action = null)
        {
            if (action == null)
            {
                action = AppData.CurrentAction;

                if (action == null) return;
            }
            else
            {
                AppData.CurrentAction = action;
            }

            // Only persisted actions that are not yet saved are written; the rest return without
            // touching the manager.
            if (action.IsUnpersisted() || action.CastAs<PersistedAction>().IsSaved) return;

            actionManager.Value.SaveActionForCrashRecovery(action as PersistedAction);
        }

        /// <summary>
        /// An override that skips the base call also skips InitializeCore, so the progress
        /// indicator stays up and no network subscriptions are made.
        /// </summary>
        protected virtual Task InitializeAsync()
        {
            InitializeCore();
            return Task.CompletedTask;
        }

        protected virtual Task AfterInitializeAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task PauseAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task DestroyAsync()
        {
            return Task.CompletedTask;
        }

        private void InitializeCore()
        {
            Adapter.DismissProgressIndicator();

            // The splash screen only dismisses the indicator; it gets no network subscriptions and
            // no RFID connection.
            if (IsSplashController) return;

            Adapter.SubscribeToNetworkConnect(OnNetworkConnected);
            Adapter.SubscribeToNetworkDisconnect(OnNetworkDisconnected);

            ConfigureTrovanLid710();
        }

        /// <summary>
        /// The checks short-circuit in order, so the device config is read only when the capability
        /// exists and the databases are installed.
        /// </summary>
        private bool CanUseBluetoothRfid()
        {
            if (!IoC.Resolve<ICapabilities>().CanUseBluetoothLeRfid)
            {
                return false;
            }

            if (!IoC.Resolve<IDatabaseManager>().DatabasesInstalled)
            {
                return false;
            }

            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            return deviceConfig.EnableRfidScanningOnTAMobile7;
        }

        /// <summary>
        /// Called again on every refresh, so the reader connects or disconnects as the settings and
        /// screen change.
        /// </summary>
        protected void ConfigureTrovanLid710()
        {
            if (!CanUseBluetoothRfid())
            {
                return;
            }

            // A null provider, from a failed check at construction, counts as disabled.
            if (bluetoothLeProvider?.IsBluetoothDisabled ?? true)
            {
                return;
            }

            // Permission is only checked here, never requested; requesting is left to
            // CheckAndRequestBluetoothPermissions.
            if (permissionService.CheckBluetoothScanPermissionStatus() != PermissionStatus.Granted)
            {
                //Don't make the end user look for a pop up we may not show
                return;
            }

            var deviceInfo = preferencesManager.PairedBluetoothRfidDevice;

            //Only allow one bluetooth rfid device to connect
            if (!Adapter.AcceptRfidScans.CanScan() || 
                preferencesManager.RfidHardwareScannerType != RfidHardwareScannerType.TrovanLID710 || 
                deviceInfo == null)
            {
                // Any existing reader connection is dropped when this screen does not accept RFID,
                // another scanner type is chosen, or no device is paired.
                bluetoothLeProvider?.DisconnectFromCurrentDevice();
                return;
            }

            bluetoothLeProvider.ConnectAndSubscribeToNotifications(deviceInfo.Address, "00001811-0000-1000-8000-00805f9b34fb", "00002a46-0000-1000-8000-00805f9b34fb", bytes =>
            {
                // Leading NUL characters are trimmed from the converted text, and only a non-empty
                // result is forwarded as an RFID scan.
                var scan = bytes.ToHexThenString()?.TrimStart('\0');

                if (scan.HasValue())
                {
                    Adapter.OnHardwareScan(scan, ScannerType.Rfid);
                }

                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Returns true straight away when permission is already granted. Otherwise it prompts once
        /// and returns false on refusal, showing an error unless suppressErrorMessage is set.
        /// </summary>
        protected async Task<bool> CheckAndRequestBluetoothPermissions(bool suppressErrorMessage = false)
        {
            if (permissionService.CheckBluetoothScanPermissionStatus() != PermissionStatus.Granted)
            {
                var status = await permissionService.RequestBluetoothScanPermission();

                if (status != PermissionStatus.Granted)
                {
                    if (!suppressErrorMessage)
                    {
                        await Adapter.ShowErrorMessageAsync(
                            permissionService.BluetoothScanPermissionRequiredMessage,
                            LocalizableStrings.PermissionRequiredTitle);
                    }

                    return false;
                }
            }

            return true;
        }

        protected bool IsOnline()
        {
            return networkStatusProvider.IsOnline;
        }

        public bool IsOffline()
        {
            return networkStatusProvider.IsOffline;
        }

        /// <summary>
        /// Clears the warning only when it is empty or is the offline message, so other warnings on
        /// the adapter stay.
        /// </summary>
        protected virtual Task OnNetworkConnected()
        {
            if (Adapter is IRequireNetworkConnectivity networkConnectivityAdapter)
            {
                var warningMessage = networkConnectivityAdapter.WarningMessage;

                if (warningMessage.DoesNotHaveValue() || 
                    warningMessage == LocalizableStrings.NetworkOffline)
                {
                    networkConnectivityAdapter.WarningMessage = null;
                }
            }

            return Task.CompletedTask;
        }

        protected virtual Task OnNetworkDisconnected()
        {
            if (Adapter is IRequireNetworkConnectivity networkConnectivityAdapter)
            {
                networkConnectivityAdapter.WarningMessage = LocalizableStrings.NetworkOffline;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Re-applies the RFID connection and the network warning each time the screen is
        /// refreshed.
        /// </summary>
        protected virtual async Task RefreshAsync()
        {
            if (IsSplashController) return;

            ConfigureTrovanLid710();

            if (IsOnline())
            {
                await OnNetworkConnected();
            }
            else
            {
                await OnNetworkDisconnected();
            }
        }

        /// <summary>
        /// Splash controllers override this to skip network and RFID setup in both initialize and
        /// refresh.
        /// </summary>
        protected virtual bool IsSplashController => false;

        #endregion

        #region Private Methods

        /// <summary>
        /// Bound to the adapter's long press, and the chosen option is sent to the overridable
        /// DebugMenuItemSelected.
        /// </summary>
        private void ShowDebugMenu()
        {
            Adapter.ShowDebugMenu(GetDebugMenuOptions(), async options =>
            {
                await DebugMenuItemSelected(options);
            });
        }

        private async Task CrashApplication()
        {
            // Choosing "Crash" returns true.
            var choice = await Adapter.ConfirmAsync("Exception", "Crash or Log Exception", "Crash", "Log Exception");

            if (choice)
            {
                // The exception escapes the awaited task and is not caught here.
                throw new Exception("Manual crash triggered");
            }

            // Otherwise a handled exception is thrown and caught at once, so only the event
            // tracker records it.
            try
            {
                throw new ApplicationException("Handled Exception triggered for testing.");
            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex);
            }
        }

        private void StartPerformanceMonitoring(string eventName)
        {
            // For example, event "Load" on a controller class named OrderController gives the key
            // "Load@OrderController".
            var key = $"{eventName}@{GetType().Name}";

            startTimings[key] = DateTime.Now;
            DatabaseManager.StartCommandCount(key);
        }

        private void FinishPerformanceMonitoring(string eventName)
        {
            var key = $"{eventName}@{GetType().Name}";
            // If Start was not called first for the same key, the dictionary indexer throws
            // KeyNotFoundException.
            var duration = DateTime.Now - startTimings[key];
            var message = "";

            // For example, a duration of 620 ms gets the warning prefix, while 499 ms does not.
            if (duration.TotalMilliseconds >= 500)
            {
                message = "Warning: Warning ";
            }

            Console.WriteLine($"{message}{key} took {duration.TotalMilliseconds}ms");

            var commandCount = DatabaseManager.FinishCommandCount(key);
            if (commandCount > 0)
            {
                // Ten or more SQLite commands earn the warning prefix. A count of zero prints no
                // line at all.
                message = commandCount >= 10 ? "Warning: Warning " : "";

                Console.WriteLine($"{message}{key} executed {commandCount} Sqlite commands");
            }
        }

        #endregion

        protected async Task InitializeVoiceEntryAsync<TVoiceEntryAdapter>(TVoiceEntryAdapter voiceEntryAdapter)
        where TVoiceEntryAdapter: IVoiceEntrySupportedAdapter, IAdapter
        {
            // Binds the service to whatever AppData.CurrentAction is at the time of the call.
            VoiceEntryService = new VoiceEntryControllerService<IVoiceEntrySupportedAdapter>(voiceEntryAdapter, AppData.CurrentAction);
            await VoiceEntryService.InitializeAsync();
        }
    }
}
