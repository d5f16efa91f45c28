using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using Com.Cognex.Mobile.Barcode.Sdk;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using Dialog = Android.App.Dialog;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the screens shown as dialogs over a BaseActivity (the parent). It runs the controller's
    /// lifecycle hooks like an activity does, and hands its UI services (toasts, dialogs, progress,
    /// scans) to the parent. Its result goes to the parent's DialogResultCallback.
    /// </summary>
    public abstract class BaseDialogFragment : AppCompatDialogFragment, IFragmentAdapter, ReaderDevice.IReaderDeviceListener, ReaderDevice.IOnConnectionCompletedListener
    {
        private bool initialized;
        private bool resultDelivered;

        protected BaseActivity Parent => Activity as BaseActivity;

        protected Dialog FragmentDialog => Dialog;

        /// <summary>
        /// The options the navigation provider passed to this screen.
        /// </summary>
        protected T GetOptions<T>()
            where T : class, IControllerOptions => NavigationData.For(Arguments).GetOptions<T>();

        /// <summary>
        /// The data the navigation provider passed to this screen.
        /// </summary>
        protected T GetData<T>() => NavigationData.For(Arguments).GetData<T>();

        public override async void OnResume()
        {
            base.OnResume();
            if (!initialized)
            {
                initialized = true;
                await InitializeAsync.SafeInvokeAsync();
                await AfterInitializeAsync.SafeInvokeAsync();
            }

            await RefreshAsync.SafeInvokeAsync();
        }

        public override async void OnPause()
        {
            base.OnPause();
            await PauseAsync.SafeInvokeAsync();
        }

        public override async void OnDestroy()
        {
            base.OnDestroy();
            await DestroyAsync.SafeInvokeAsync();
            NavigationData.Release(Arguments?.GetString(NavigationData.Key));
        }

        /// <summary>
        /// A dialog closed without a result gives its opener none.
        /// </summary>
        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            if (!resultDelivered)
            {
                resultDelivered = true;
                Parent?.DialogResultCallback?.Invoke(null);
            }
        }

        public virtual void SuccessAndDismiss(object returnValue)
        {
            resultDelivered = true;
            Parent?.DialogResultCallback?.Invoke(returnValue);
            Dismiss();
        }

        public virtual void CancelAndDismiss()
        {
            resultDelivered = true;
            Parent?.DialogResultCallback?.Invoke(null);
            Dismiss();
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
        public BarcodeHardwareScanAcceptance AcceptBarcodeHardwareScans { get; set; }
        public RfidScanAcceptance AcceptRfidScans { get; set; }
        public IBluetoothProvider BluetoothProvider => Parent.BluetoothProvider;

        public void SubscribeToNetworkConnect(Func<Task> onNetworkConnected) => Parent.SubscribeToNetworkConnect(onNetworkConnected);
        public void SubscribeToNetworkDisconnect(Func<Task> onNetworkDisconnected) => Parent.SubscribeToNetworkDisconnect(onNetworkDisconnected);
        public void DismissKeyboard() => Parent.DismissKeyboard();
        public void ShowToast(string message) => Parent.ShowToast(message);

        public void DismissModal(Action afterDismiss = null)
        {
            Dismiss();
            afterDismiss?.Invoke();
        }

        public T ShowProgressIndicatorFor<T>(Func<T> func, Action initAction = null, Action completionAction = null, string title = null, string message = null) =>
            Parent.ShowProgressIndicatorFor(func, initAction, completionAction, title, message);

        public Task ShowProgressIndicatorFor(Func<Task> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null) =>
            Parent.ShowProgressIndicatorFor(asyncAction, initAction, completionAction, title, message);

        public Task<T> ShowProgressIndicatorFor<T>(Func<Task<T>> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null) =>
            Parent.ShowProgressIndicatorFor(asyncAction, initAction, completionAction, title, message);

        public void ShowProgressIndicator(string title = null, string message = null) => Parent.ShowProgressIndicator(title, message);
        public void DismissProgressIndicator() => Parent.DismissProgressIndicator();
        public void PlaySound(Sound sound) => Parent.PlaySound(sound);
        public void ShowDebugMenu(Dictionary<DebugMenuOption, string> options, Action<DebugMenuOption> optionsCallback) => Parent.ShowDebugMenu(options, optionsCallback);
        public void StartANRLogging() => Parent.StartANRLogging();
        public void StopANRLogging() => Parent.StopANRLogging();
        public Task ShowErrorMessageAsync(string message, string title = null) => Parent.ShowErrorMessageAsync(message, title);

        public Task<bool> ConfirmAsync(string title, string message, string positiveButtonText, string negativeButtonText) =>
            Parent.ConfirmAsync(title, message, positiveButtonText, negativeButtonText);

        public void ShowMenu(string title, List<MenuOption> options) => Parent.ShowMenu(title, options);

        public async void OnHardwareScan(string value, ScannerType scannerType)
        {
            if (HardwareScanReceived != null)
            {
                await HardwareScanReceived(value, scannerType.ToTagType());
            }
        }

        public async Task SimulateHardwareScan(string data)
        {
            if (HardwareScanReceived != null)
            {
                await HardwareScanReceived(data, TagType.Barcode);
            }
        }

        public IDeviceConnection GetTcpConnection(string address, int port) => AndroidDeviceConnection.ForTcp(address, port);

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
