using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The delivery's camera scan, opened over the delivery list with the entered items: the camera
    /// view, the ship/return mode, the counts and the last added asset; key in and the torch.
    /// </summary>
    [Activity]
    public class DeliveryScanActivity : BaseModalActivity, IDeliveryScanAdapter
    {
        private static bool scannerReserved;
        private Action<ShipReturnMode> setEntryMode;
        private Func<Task> keyIn;
        private Action activateTorch;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_scan);

            SetButton(Resource.Id.delivery_scan_ship, LocalizableStrings.ButtonShip).Click += (_, _) => setEntryMode?.Invoke(ShipReturnMode.Ship);
            SetButton(Resource.Id.delivery_scan_return, LocalizableStrings.ButtonReturn).Click += (_, _) => setEntryMode?.Invoke(ShipReturnMode.Return);
            FindViewById<Button>(Resource.Id.delivery_scan_torch).Click += (_, _) => activateTorch?.Invoke();
            FindViewById<Button>(Resource.Id.delivery_scan_key_in).Click += async (_, _) =>
            {
                if (keyIn != null)
                {
                    await keyIn();
                }
            };

            DeliveryScanController.Create(this, GetData<List<IEnteredItem>>());
        }

        private Button SetButton(int id, string text)
        {
            var button = FindViewById<Button>(id);
            button.Text = text;
            return button;
        }

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.delivery_scan_ship_count).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.delivery_scan_return_count).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string LastAddedAssetInfo
        {
            set => FindViewById<TextView>(Resource.Id.delivery_scan_last_added).SetTextAndVisibility(value);
        }

        public string ErrorMessage
        {
            set => FindViewById<TextView>(Resource.Id.delivery_scan_error).SetTextAndVisibility(value);
        }

        public bool ShowAssetDetails
        {
            set => FindViewById(Resource.Id.delivery_scan_details).SetVisibility(value);
        }

        public ShipReturnMode EntryMode
        {
            set => FindViewById<TextView>(Resource.Id.delivery_scan_mode).Text = value == ShipReturnMode.Return ? LocalizableStrings.ModeReturn : LocalizableStrings.ModeShip;
        }

        public ShipReturnMode LastAddedAssetEntryMode { private get; set; }

        public Action<ShipReturnMode> SetEntryMode
        {
            set => setEntryMode = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public Func<string, Task> OnSimulatedScan { get; set; }

        #region Camera

        public bool ShowTorchButton
        {
            set => FindViewById(Resource.Id.delivery_scan_torch).SetVisibility(value);
        }

        public bool IsTorchActive { private get; set; }

        public Action ActivateTorch
        {
            set => activateTorch = value;
        }

        public Action SetBarcodeScanHook { get; set; }

        /// <summary>
        /// The scan view shows the torch button only on a camera with a flash.
        /// </summary>
        public void ConfigureScanViewHook()
        {
            ShowTorchButton = PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCameraFlash);
        }

        public void SetCameraMaxZoomTo(int maxZoom)
        {
        }

        public Action<float> ZoomChange { private get; set; }

        /// <summary>
        /// The device has one camera: one scan screen at a time holds it.
        /// </summary>
        public bool TryReserveScanner
        {
            get
            {
                if (scannerReserved)
                {
                    return false;
                }

                scannerReserved = true;
                return true;
            }
        }

        public void ReleaseScanner() => scannerReserved = false;

        #endregion
    }
}
