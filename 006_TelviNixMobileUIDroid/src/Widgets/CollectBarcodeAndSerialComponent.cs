using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// An asset's barcode and serial number, each typed or scanned (the scan icons open the camera),
    /// with the warning of what is wrong with them. A scan of the device's scanner goes to the field
    /// that has the focus.
    /// </summary>
    public class CollectBarcodeAndSerialComponent : LinearLayout, ICollectBarcodeAndSerialComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<Task> scanTag;
        private Func<Task> scanSerialNumber;
        private bool allowScans = true;
        private bool mustScanTag;
        private bool tagEnabled = true;

        public CollectBarcodeAndSerialComponent(Context context) : this(context, null)
        {
        }

        public CollectBarcodeAndSerialComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.collect_barcode_and_serial_component, this, true);

            TagText.Hint = LocalizableStrings.LabelTag;
            SerialText.Hint = LocalizableStrings.LabelSerialNumber;
            FindViewById<ImageView>(Resource.Id.collect_tag_scan).Click += async (_, _) => await scanTag.SafeInvokeAsync();
            FindViewById<ImageView>(Resource.Id.collect_serial_scan).Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
        }

        private EditText TagText => FindViewById<EditText>(Resource.Id.collect_tag_value);

        private EditText SerialText => FindViewById<EditText>(Resource.Id.collect_serial_value);

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.collect_warning).Text;
            set => activity.RunOnUiThread(() => FindViewById<TextView>(Resource.Id.collect_warning).SetTextAndVisibility(value));
        }

        public Input<ScannedItem> TagInput
        {
            set => activity.BindInput(TagText, value);
        }

        public string TagPlaceholder
        {
            set => TagText.Hint = value;
        }

        public Func<Task> ScanTag
        {
            set => scanTag = value;
        }

        public Input<string> SerialNumberInput
        {
            set => activity.BindInput(SerialText, value);
        }

        public Func<Task> ScanSerialNumber
        {
            set => scanSerialNumber = value;
        }

        public EnterAssetsInputs FocusedInput
        {
            get => TagText.HasFocus ? EnterAssetsInputs.Tag : SerialText.HasFocus ? EnterAssetsInputs.SerialNumber : EnterAssetsInputs.Other;
            set => (value == EnterAssetsInputs.Tag ? TagText : value == EnterAssetsInputs.SerialNumber ? SerialText : null)?.RequestFocus();
        }

        public bool TagEnabled
        {
            set
            {
                tagEnabled = value;
                UpdateTag();
            }
        }

        public bool SerialNumberEnabled
        {
            set => activity.RunOnUiThread(() => SerialText.Enabled = value);
        }

        public bool AllowScans
        {
            set
            {
                allowScans = value;
                UpdateTag();
            }
        }

        /// <summary>
        /// A tag that must be scanned cannot be typed.
        /// </summary>
        public bool MustScanTag
        {
            set
            {
                mustScanTag = value;
                UpdateTag();
            }
        }

        private void UpdateTag() => activity.RunOnUiThread(() =>
        {
            TagText.Enabled = tagEnabled && !mustScanTag;
            FindViewById<View>(Resource.Id.collect_tag_scan).SetVisibility(allowScans && tagEnabled);
        });

        public bool TagHidden
        {
            set => FindViewById<View>(Resource.Id.collect_tag_row).SetVisibility(!value);
        }

        public bool ShowTagRequiredIndicator
        {
            set => FindViewById<View>(Resource.Id.collect_tag_required).SetVisibility(value);
        }

        public bool ShowSerialNumberRequiredIndicator
        {
            set => FindViewById<View>(Resource.Id.collect_serial_required).SetVisibility(value);
        }
    }
}
