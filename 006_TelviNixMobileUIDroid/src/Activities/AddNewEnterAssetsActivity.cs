using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The new items of an add-new-item action, added one by one with their barcode and serial number
    /// (EnterAssets of AddContainer).
    /// </summary>
    [Activity]
    public class AddNewEnterAssetsActivity : BaseActionActivity, IAddNewEnterAssetsAdapter
    {
        private Func<Task> scanTag;
        private Func<Task> scanSerialNumber;
        private Func<Task> addAsset;
        private Action viewDetails;
        private Action assetCountViewDetails;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_enter_assets);
            SetupActionBar(true);
            FindViewById<ImageView>(Resource.Id.add_new_tag_scan).Click += async (_, _) => await scanTag.SafeInvokeAsync();
            FindViewById<ImageView>(Resource.Id.add_new_serial_scan).Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
            var add = FindViewById<Button>(Resource.Id.add_new_add);
            add.Text = LocalizableStrings.Add;
            add.Click += async (_, _) => await addAsset.SafeInvokeAsync();
            var details = FindViewById<Button>(Resource.Id.add_new_view_details);
            details.Text = LocalizableStrings.ButtonViewDetails;
            details.Click += (_, _) => viewDetails?.Invoke();
            FindViewById<TextView>(Resource.Id.add_new_count).Click += (_, _) => assetCountViewDetails?.Invoke();
            AddNewEnterAssetsController.Create(this);
        }

        private EditText TagText => FindViewById<EditText>(Resource.Id.add_new_tag_value);

        private EditText SerialText => FindViewById<EditText>(Resource.Id.add_new_serial_value);

        public Input<ScannedItem> Tag { set => this.BindInput(TagText, value); }

        public string TagPlaceholder { set => TagText.Hint = value; }

        public Func<Task> ScanTag { set => scanTag = value; }

        public Input<string> SerialNumber { set => BindInput(SerialText, value); }

        public Func<Task> ScanSerialNumber { set => scanSerialNumber = value; }

        public string SerialNumberPlaceholder { set => SerialText.Hint = value; }

        public Action ViewDetails { set => viewDetails = value; }

        public bool CanAddAsset { set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.add_new_add).Enabled = value); }

        public string AssetCount { set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.add_new_count).Text = value); }

        public Action AssetCountViewDetails { set => assetCountViewDetails = value; }

        public Func<Task> AddAsset { set => addAsset = value; }

        public bool ShowSerialNumberRequiredIndicator { set => FindViewById(Resource.Id.add_new_serial_required).SetVisibility(value); }

        public EnterAssetsInputs FocusedInput
        {
            get => TagText.HasFocus ? EnterAssetsInputs.Tag : SerialText.HasFocus ? EnterAssetsInputs.SerialNumber : EnterAssetsInputs.Other;
            set => (value == EnterAssetsInputs.Tag ? TagText : value == EnterAssetsInputs.SerialNumber ? SerialText : null)?.RequestFocus();
        }

        public string WarningMessage { set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.add_new_warning).SetTextAndVisibility(value)); }

        public bool AllowManualInputForSerialNumber { set => RunOnUiThread(() => SerialText.Enabled = value); }
    }
}
