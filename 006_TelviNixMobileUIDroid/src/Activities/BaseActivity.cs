using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using Com.Cognex.Mobile.Barcode.Sdk;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Receivers;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets;
using AlertDialog = Android.App.AlertDialog;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of every screen: runs the controller's lifecycle hooks (initialize on the first resume,
    /// refresh on every resume, pause, destroy), shows dialogs, toasts and progress, and turns hardware
    /// scans (DataWedge broadcasts, keyboard-style scanners) into HardwareScanReceived calls.
    /// </summary>
    public abstract class BaseActivity : AppCompatActivity, IAdapter, ReaderDevice.IReaderDeviceListener, ReaderDevice.IOnConnectionCompletedListener
    {
        private readonly List<Func<Task>> networkConnectSubscribers = new List<Func<Task>>();
        private readonly List<Func<Task>> networkDisconnectSubscribers = new List<Func<Task>>();
        private readonly List<BroadcastReceiver> scanReceivers = new List<BroadcastReceiver>();
        private bool initialized;
        private bool receivingScans;
        private BarcodeHardwareScanAcceptance acceptBarcodeHardwareScans;
        private AlertDialog progressDialog;
        private int progressCount;
        private IBluetoothProvider bluetoothProvider;
        private GenericHidScanWedge hidScanWedge;
        private VoiceEntryActivityService voiceEntryService;

        protected ILogger Logger { get; private set; }

        protected IPreferencesManager PreferencesManager { get; private set; }

        protected INavigationProvider NavigationProvider { get; private set; }

        /// <summary>
        /// True from creation until the screen is destroyed; callbacks that arrive later are dropped.
        /// </summary>
        public bool ActivityValid { get; private set; }

        /// <summary>
        /// Receives the result of a dialog shown from this screen.
        /// </summary>
        public Action<object> DialogResultCallback { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Logger = IoC.Resolve<ILogger>();
            PreferencesManager = IoC.Resolve<IPreferencesManager>();
            NavigationProvider = IoC.Resolve<INavigationProvider>();
            ActivityValid = true;
            // A long press on the screen opens the controller's debug menu.
            Window.DecorView.LongClick += (_, _) => OnLongPress?.Invoke();
        }

        /// <summary>
        /// Shows the back arrow and, with a title, the screen title in the action bar.
        /// </summary>
        protected void SetupActionBar(bool showBackButton, bool showTitle = true)
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(showBackButton);
            if (!showTitle)
            {
                SupportActionBar.Title = null;
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();
            RegisterHardwareScanReceivers();

            if (!initialized)
            {
                initialized = true;
                StartPerformanceMonitoring?.Invoke(GetType().Name);
                await InitializeAsync.SafeInvokeAsync();
                await AfterInitializeAsync.SafeInvokeAsync();
                FinishPerformanceMonitoring?.Invoke(GetType().Name);
            }

            await RefreshAsync.SafeInvokeAsync();
        }

        protected override async void OnPause()
        {
            UnregisterHardwareScanReceivers();
            base.OnPause();
            await PauseAsync.SafeInvokeAsync();
        }

        protected override async void OnDestroy()
        {
            ActivityValid = false;
            DismissProgressIndicator();
            base.OnDestroy();
            await DestroyAsync.SafeInvokeAsync();
            NavigationData.Release(Intent?.GetStringExtra(NavigationData.Key));
        }

        /// <summary>
        /// Tells the screen's subscribers that the network came or went.
        /// </summary>
        public async Task OnNetworkStatusChange(bool isOnline)
        {
            var subscribers = isOnline ? networkConnectSubscribers : networkDisconnectSubscribers;
            foreach (var subscriber in subscribers.ToList())
            {
                await subscriber();
            }
        }

        #region IAdapter

        public Func<Task> InitializeAsync { protected get; set; }

        public Func<Task> RefreshAsync { protected get; set; }

        public Func<Task> AfterInitializeAsync { protected get; set; }

        public Func<Task> PauseAsync { protected get; set; }

        public Func<Task> DestroyAsync { protected get; set; }

        public Action OnLongPress { protected get; set; }

        public Action<string> StartPerformanceMonitoring { protected get; set; }

        public Action<string> FinishPerformanceMonitoring { protected get; set; }

        public Func<string, TagType, Task> HardwareScanReceived { protected get; set; }

        /// <summary>
        /// The controller sets it as it initializes, after the resume registered the scan receivers:
        /// they are registered again for what the screen now accepts.
        /// </summary>
        public BarcodeHardwareScanAcceptance AcceptBarcodeHardwareScans
        {
            get => acceptBarcodeHardwareScans;
            set
            {
                acceptBarcodeHardwareScans = value;
                if (receivingScans)
                {
                    UnregisterHardwareScanReceivers();
                    RegisterHardwareScanReceivers();
                }
            }
        }

        public RfidScanAcceptance AcceptRfidScans { get; set; }

        public IBluetoothProvider BluetoothProvider => bluetoothProvider ??= new AndroidBluetoothProvider(this);

        public void SubscribeToNetworkConnect(Func<Task> onNetworkConnected) => networkConnectSubscribers.Add(onNetworkConnected);

        public void SubscribeToNetworkDisconnect(Func<Task> onNetworkDisconnected) => networkDisconnectSubscribers.Add(onNetworkDisconnected);

        public void DismissKeyboard()
        {
            var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager?.HideSoftInputFromWindow(CurrentFocus?.WindowToken ?? Window.DecorView.WindowToken, HideSoftInputFlags.None);
        }

        public void ShowToast(string message) => RunOnUiThread(() => Toast.MakeText(this, message, ToastLength.Long).Show());

        /// <summary>
        /// Closes this screen, then runs afterDismiss.
        /// </summary>
        public virtual void DismissModal(Action afterDismiss = null)
        {
            Finish();
            afterDismiss?.Invoke();
        }

        public T ShowProgressIndicatorFor<T>(Func<T> func, Action initAction = null, Action completionAction = null, string title = null, string message = null)
        {
            initAction?.Invoke();
            ShowProgressIndicator(title, message);
            try
            {
                return func();
            }
            finally
            {
                DismissProgressIndicator();
                completionAction?.Invoke();
            }
        }

        public async Task ShowProgressIndicatorFor(Func<Task> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null)
        {
            initAction?.Invoke();
            ShowProgressIndicator(title, message);
            try
            {
                await asyncAction();
            }
            finally
            {
                DismissProgressIndicator();
                completionAction?.Invoke();
            }
        }

        public async Task<T> ShowProgressIndicatorFor<T>(Func<Task<T>> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null)
        {
            initAction?.Invoke();
            ShowProgressIndicator(title, message);
            try
            {
                return await asyncAction();
            }
            finally
            {
                DismissProgressIndicator();
                completionAction?.Invoke();
            }
        }

        /// <summary>
        /// Nested shows share one indicator, which closes with the last matching dismiss.
        /// </summary>
        public void ShowProgressIndicator(string title = null, string message = null)
        {
            RunOnUiThread(() =>
            {
                progressCount++;
                if (progressDialog == null)
                {
                    progressDialog = new AlertDialog.Builder(this)
                        .SetTitle(title ?? LocalizableStrings.PleaseWait)
                        .SetMessage(message)
                        .SetCancelable(false)
                        .Show();
                }
            });
        }

        public void DismissProgressIndicator()
        {
            RunOnUiThread(() =>
            {
                progressCount = Math.Max(0, progressCount - 1);
                if (progressCount == 0 && progressDialog != null)
                {
                    progressDialog.Dismiss();
                    progressDialog = null;
                }
            });
        }

        public void PlaySound(Sound sound) => TelviNixApp.PlaySound(sound);

        public void ShowDebugMenu(Dictionary<DebugMenuOption, string> options, Action<DebugMenuOption> optionsCallback)
        {
            if (options.None())
            {
                return;
            }

            var entries = options.ToList();
            RunOnUiThread(() => new AlertDialog.Builder(this)
                .SetItems(entries.Select(o => o.Value).ToArray(), (_, args) => optionsCallback(entries[args.Which].Key))
                .Show());
        }

        public void StartANRLogging() => TelviNixApp.StartANRLogging();

        public void StopANRLogging() => TelviNixApp.StopANRLogging();

        public Task ShowErrorMessageAsync(string message, string title = null)
        {
            var completion = new TaskCompletionSource<bool>();
            RunOnUiThread(() =>
            {
                var dialog = ErrorMessage(new AlertDialog.Builder(this).SetTitle(title ?? LocalizableStrings.Error), message)
                    .SetPositiveButton(LocalizableStrings.Ok, (_, _) => completion.TrySetResult(true))
                    .Create();
                dialog.DismissEvent += (_, _) => completion.TrySetResult(true);
                dialog.Show();
            });
            return completion.Task;
        }

        /// <summary>
        /// Puts the error message into its dialog.
        /// </summary>
        protected virtual AlertDialog.Builder ErrorMessage(AlertDialog.Builder dialog, string message) => dialog.SetMessage(message);

        /// <summary>
        /// True for the positive button; the negative button or closing the dialog gives false.
        /// </summary>
        public Task<bool> ConfirmAsync(string title, string message, string positiveButtonText, string negativeButtonText)
        {
            var completion = new TaskCompletionSource<bool>();
            RunOnUiThread(() =>
            {
                var dialog = new AlertDialog.Builder(this)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(positiveButtonText, (_, _) => completion.TrySetResult(true))
                    .SetNegativeButton(negativeButtonText, (_, _) => completion.TrySetResult(false))
                    .Create();
                dialog.DismissEvent += (_, _) => completion.TrySetResult(false);
                dialog.Show();
            });
            return completion.Task;
        }

        public void ShowMenu(string title, List<MenuOption> options)
        {
            RunOnUiThread(() => new AlertDialog.Builder(this)
                .SetTitle(title)
                .SetItems(options.Select(o => o.Text).ToArray(), (_, args) => options[args.Which].Execute())
                .Show());
        }

        /// <summary>
        /// Passes a scan to the controller when this screen accepts hardware scans of that kind.
        /// </summary>
        public async void OnHardwareScan(string value, ScannerType scannerType)
        {
            var accepted = scannerType == ScannerType.Rfid
                ? AcceptRfidScans.CanScan()
                : AcceptBarcodeHardwareScans.CanScan(PreferencesManager);
            if (!accepted || HardwareScanReceived == null)
            {
                return;
            }

            await HardwareScanReceived(value, scannerType.ToTagType());
        }

        public async Task SimulateHardwareScan(string data)
        {
            if (PreferencesManager is BasePreferencesManager preferences)
            {
                await preferences.SetLastSimulatedHardwareScanAsync(data);
            }

            if (HardwareScanReceived != null)
            {
                await HardwareScanReceived(data, TagType.Barcode);
            }
        }

        public IDeviceConnection GetTcpConnection(string address, int port) => AndroidDeviceConnection.ForTcp(address, port);

        #endregion

        /// <summary>
        /// Delivers tags read by a scanner device, one HardwareScanReceived call each.
        /// </summary>
        public async void OnTagScan(List<Tag> tags)
        {
            if (HardwareScanReceived == null)
            {
                return;
            }

            foreach (var tag in tags)
            {
                await HardwareScanReceived(tag.Value, tag.TagType);
            }
        }

        /// <summary>
        /// Binds a text field to an input: the field shows the input's value, and typing updates it.
        /// </summary>
        public void BindInput(EditText editText, Input<string> input)
        {
            if (editText == null || input == null)
            {
                return;
            }

            var updating = false;
            if (input.Precision != null)
            {
                editText.LimitToDecimal(input.Precision);
            }

            editText.Text = input.Value;
            input.SetTextOnView = value => RunOnUiThread(() =>
            {
                if (editText.Text == (value ?? string.Empty))
                {
                    return;
                }

                updating = true;
                editText.Text = value;
                editText.SetCursorAtEnd();
                updating = false;
            });
            editText.TextChanged += (_, _) =>
            {
                if (!updating)
                {
                    input.AfterValueChanged(editText.Text);
                }
            };
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (hidScanWedge?.Enabled == true && hidScanWedge.HandleKeyEvent(e) == true)
            {
                return true;
            }

            return base.DispatchKeyEvent(e);
        }

        private void RegisterHardwareScanReceivers()
        {
            receivingScans = true;
            var registration = new DataWedgeScanReceiverRegistrationService();
            var zebra = registration.RegisterZebraDataWedgeScanReceiver(this, AcceptBarcodeHardwareScans, OnHardwareScan);
            var generic = registration.RegisterGenericDataWedgeScanReceiver(this, AcceptBarcodeHardwareScans, OnHardwareScan);
            scanReceivers.AddRange(new BroadcastReceiver[] { zebra, generic }.Where(r => r != null));

            // The wedge reads the device config, which exists only once the databases are installed.
            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
            if (hidScanWedge == null && deviceConfigManager.Current != null)
            {
                hidScanWedge = new GenericHidScanWedge(PreferencesManager, deviceConfigManager, Logger);
            }

            if (hidScanWedge != null)
            {
                hidScanWedge.Activity = this;
            }
        }

        private void UnregisterHardwareScanReceivers()
        {
            foreach (var receiver in scanReceivers)
            {
                UnregisterReceiver(receiver);
            }

            scanReceivers.Clear();
            receivingScans = false;
        }

        #region Voice entry

        /// <summary>
        /// The screen's voice-enabled fields by name; screens with voice entry fill it.
        /// </summary>
        protected Dictionary<string, LabelValueControlPair> VoiceEnabledControlMap { get; } = new Dictionary<string, LabelValueControlPair>();

        public bool AutoEnableVoiceEntryMic { get; set; }

        public List<VoiceEntryEnabledField> VoiceEntryEnabledFields => VoiceEnabledControlMap.Select(VoiceEntryActivityService.MapVoiceEntryFieldFrom).ToList();

        public string VoiceEntryInstructions { set => voiceEntryService?.SetVoiceEntryInstructions(value); }

        public string OriginalVoiceEntryRecognizedText { protected get; set; }

        public Func<Task> ToggleListeningMode { protected get; set; }

        public Action RefreshVoiceEnabledFields { protected get; set; }

        public Func<bool> NavigateToPreviousFieldWithVolButton { protected get; set; }

        public Func<bool> NavigateToNextFieldWithVolButton { protected get; set; }

        public Func<Task<bool>> NavigateToPreviousScreenWithVolButton { protected get; set; }

        public Func<Task<bool>> NavigateToNextScreenWithVolButton { protected get; set; }

        /// <summary>
        /// Starts voice entry for the screen's fields when it is enabled, through the voice entry
        /// panel the screen's layout holds.
        /// </summary>
        public void InitializeVoiceEntry(bool isVoiceEntryEnabled)
        {
            var panel = FindViewById<VoiceEntryPanel>(Resource.Id.voice_entry_panel);
            panel?.SetVisibilityTo(isVoiceEntryEnabled);
            if (!isVoiceEntryEnabled || panel == null)
            {
                voiceEntryService = null;
                return;
            }

            voiceEntryService = new VoiceEntryActivityService(this, panel, VoiceEnabledControlMap, ToggleListeningMode, RefreshVoiceEnabledFields,
                NavigateToPreviousFieldWithVolButton, NavigateToNextFieldWithVolButton,
                NavigateToPreviousScreenWithVolButton, NavigateToNextScreenWithVolButton);
        }

        public void SetVoiceEntryActiveStateTo(bool isListening) => voiceEntryService?.SetVoiceEntryActiveStateTo(isListening);

        public void ClearActiveVoiceEntryField() => voiceEntryService?.ClearActiveVoiceEntryField();

        public void SetActiveVoiceEntryFieldTo(string fieldName) => voiceEntryService?.SetActiveVoiceEntryFieldTo(fieldName);

        public VoiceEntrySetValueResult SetFieldValueFromVoiceEntry(string fieldName, string fieldValue) =>
            voiceEntryService?.SetFieldValueFromVoiceEntry(fieldName, fieldValue) ?? VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryUnableToFindFieldError);

        public void ClearFieldValueUsingVoiceEntry(string fieldName) => voiceEntryService?.ClearFieldValueUsingVoiceEntry(fieldName);

        public void SetLastActiveVoiceEntryFieldTo(string fieldName) => voiceEntryService?.SetLastActiveVoiceEntryFieldTo(fieldName);

        public void ClearLastActiveVoiceEntryField() => voiceEntryService?.ClearLastActiveVoiceEntryField();

        public bool IsFieldPopulated(string fieldName) => voiceEntryService?.IsFieldPopulated(fieldName) ?? false;

        /// <summary>
        /// While voice entry runs, the volume keys move between fields.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (voiceEntryService != null)
            {
                if (keyCode == Keycode.VolumeUp && voiceEntryService.HandleNavigateToPreviousFieldWithVolButton())
                {
                    return true;
                }

                if (keyCode == Keycode.VolumeDown && voiceEntryService.HandleNavigateToNextFieldWithVolButton())
                {
                    return true;
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        #endregion

        #region Cognex reader

        protected AndroidCognexScanner CognexScanner { get; set; }

        public void OnConnectionStateChanged(ReaderDevice reader) => CognexScanner?.OnConnectionStateChanged(reader);

        public void OnReadResultReceived(ReaderDevice reader, ReadResults results) => CognexScanner?.OnReadResultReceived(results);

        public void OnAvailabilityChanged(ReaderDevice reader) => CognexScanner?.OnAvailabilityChanged(reader, this);

        public void OnConnectionCompleted(ReaderDevice reader, Java.Lang.Exception error) => CognexScanner?.OnConnectionCompleted(error?.Message);

        #endregion
    }
}
