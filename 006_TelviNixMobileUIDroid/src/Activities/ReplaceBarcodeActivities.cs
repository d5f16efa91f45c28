using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The steps of replacing an asset's barcode share one layout: a tag field with its scan icon,
    /// and what else each step shows.
    /// </summary>
    public abstract class BaseReplaceBarcodeActivity : BaseActionActivity
    {
        private Func<Task> scanTag;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.replace_barcode);
            SetupActionBar(true);
            TagText.Hint = LocalizableStrings.LabelTag;
            FindViewById<ImageView>(Resource.Id.replace_barcode_tag_scan).Click += async (_, _) => await scanTag.SafeInvokeAsync();
        }

        protected EditText TagText => FindViewById<EditText>(Resource.Id.replace_barcode_tag_value);

        public Func<Task> ScanTag
        {
            set => scanTag = value;
        }
    }

    /// <summary>
    /// The asset whose barcode is replaced, by its barcode or serial number (ReplaceBarcodeEnterAsset).
    /// </summary>
    [Activity]
    public class ReplaceBarcodeEnterAssetActivity : BaseReplaceBarcodeActivity, IReplaceBarcodeEnterAssetAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SerialText.Hint = LocalizableStrings.LabelSerialNumber;
            SerialText.SetVisibility(true);
            ReplaceBarcodeEnterAssetController.Create(this);
        }

        private EditText SerialText => FindViewById<EditText>(Resource.Id.replace_barcode_serial_value);

        public Input<ScannedItem> Tag
        {
            set => this.BindInput(TagText, value);
        }

        public bool CanEnterTag
        {
            set => TagText.Enabled = value;
        }

        public Input<string> SerialNumber
        {
            set => BindInput(SerialText, value);
        }

        public bool CanEnterSerialNumber
        {
            set => SerialText.Enabled = value;
        }
    }

    /// <summary>
    /// The asset's new barcode, beside its old one, serial number and key fields
    /// (ReplaceBarcodeEnterNewBarcode).
    /// </summary>
    [Activity]
    public class ReplaceBarcodeEnterNewBarcodeActivity : BaseReplaceBarcodeActivity, IReplaceBarcodeEnterNewBarcodeAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ReplaceBarcodeEnterNewBarcodeController.Create(this);
        }

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.replace_barcode_warning).Text;
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.replace_barcode_warning).SetTextAndVisibility(value));
        }

        public string SerialNumber
        {
            set => FindViewById<TextView>(Resource.Id.replace_barcode_serial).SetTextAndVisibility($"{LocalizableStrings.LabelSerialNumber}: {value}");
        }

        public string OldTag
        {
            set => FindViewById<TextView>(Resource.Id.replace_barcode_old_tag).SetTextAndVisibility($"{LocalizableStrings.LabelTag}: {value}");
        }

        public Input<ScannedItem> NewTag
        {
            set => this.BindInput(TagText, value);
        }

        public string NewTagPlaceholder
        {
            set => TagText.Hint = value;
        }

        public List<(string, string)> KeyFields
        {
            set
            {
                var rows = FindViewById<LinearLayout>(Resource.Id.replace_barcode_key_fields);
                rows.RemoveAllViews();
                foreach (var (label, text) in value ?? new List<(string, string)>())
                {
                    rows.AddView(new TextView(this) { Text = $"{label}: {text}" });
                }
            }
        }
    }
}
