using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the camera scan screens (layout barcode_scanner): the camera view, the torch, Done and
    /// Cancel buttons and the scan error. One screen at a time holds the camera. A scan of the
    /// device's scanner while the screen is open goes the camera's way, to the controller's scan
    /// handler.
    /// </summary>
    public abstract class BaseBarcodeScannerActivity : BaseModalActivity, IBarcodeScannerAdapter
    {
        private static BaseBarcodeScannerActivity scannerHolder;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.barcode_scanner);
            FindViewById<Button>(Resource.Id.scan_done).Click += async (_, _) => await OnDone();
            var cancel = FindViewById<Button>(Resource.Id.scan_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => OnCancel();
            FindViewById<Button>(Resource.Id.scan_torch).Click += (_, _) => activateTorch?.Invoke();
            CreateController();

            // The controllers of these screens take scans from the camera only.
            AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Always;
            HardwareScanReceived = (value, _) => OnSimulatedScan?.Invoke(value) ?? Task.CompletedTask;
        }

        /// <summary>
        /// Creates the screen's controller, with what the screen was opened with.
        /// </summary>
        protected abstract void CreateController();

        protected override bool DoneInMenu => false;

        protected override void OnDestroy()
        {
            ReleaseScanner();
            base.OnDestroy();
        }

        public Func<string, Task> OnSimulatedScan { get; set; }

        public string ErrorMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_error).SetTextAndVisibility(value));
        }

        public bool ShowDoneButton
        {
            set => RunOnUiThread(() => FindViewById<View>(Resource.Id.scan_done).SetVisibility(value));
        }

        public bool ShowCancelButton
        {
            set => RunOnUiThread(() => FindViewById<View>(Resource.Id.scan_cancel).SetVisibility(value));
        }

        #region IBarcodeScannerAdapter

        private Action activateTorch;

        public bool ShowTorchButton
        {
            set => RunOnUiThread(() => FindViewById<View>(Resource.Id.scan_torch).SetVisibility(value));
        }

        public bool IsTorchActive
        {
            set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.scan_torch).Selected = value);
        }

        public Action ActivateTorch
        {
            set => activateTorch = value;
        }

        public Action SetBarcodeScanHook { get; set; }

        public Action<float> ZoomChange { protected get; set; }

        /// <summary>
        /// Puts the camera's scan view on the screen, with the scan hook set.
        /// </summary>
        public void ConfigureScanViewHook()
        {
            SetBarcodeScanHook?.Invoke();
            FindViewById<View>(Resource.Id.scan_view).SetVisibility(true);
        }

        public int CameraMaxZoom { get; private set; } = 1;

        public void SetCameraMaxZoomTo(int maxZoom) => CameraMaxZoom = Math.Max(1, maxZoom);

        public bool TryReserveScanner
        {
            get
            {
                if (scannerHolder != null && scannerHolder != this && scannerHolder.ActivityValid)
                {
                    return false;
                }

                scannerHolder = this;
                return true;
            }
        }

        public void ReleaseScanner()
        {
            if (scannerHolder == this)
            {
                scannerHolder = null;
            }
        }

        #endregion
    }
}
