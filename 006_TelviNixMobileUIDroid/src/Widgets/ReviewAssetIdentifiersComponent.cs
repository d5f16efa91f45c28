using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The identifiers of the asset under review: its tag and serial number (typed or scanned), the
    /// key fields, product code, ownership and owning holder.
    /// </summary>
    public class ReviewAssetIdentifiersComponent : LinearLayout, IReviewAssetIdentifiersComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<Task> scanTag;
        private Func<Task> scanSerialNumber;

        public ReviewAssetIdentifiersComponent(Context context) : this(context, null)
        {
        }

        public ReviewAssetIdentifiersComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.review_asset_identifiers_component, this, true);

            FindViewById<ImageView>(Resource.Id.review_tag_scan).Click += async (_, _) => await scanTag.SafeInvokeAsync();
            FindViewById<ImageView>(Resource.Id.review_serial_scan).Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
        }

        private EditText TagText => FindViewById<EditText>(Resource.Id.review_tag_value);

        private EditText SerialText => FindViewById<EditText>(Resource.Id.review_serial_value);

        /// <summary>
        /// Typed text becomes a manually entered tag; a value set by the controller is shown.
        /// </summary>
        public Input<ScannedItem> TagInput
        {
            set
            {
                var updating = false;
                TagText.Text = value.Value.TagValueOrDefault();
                value.SetTextOnView = item => activity.RunOnUiThread(() =>
                {
                    updating = true;
                    TagText.Text = item.TagValueOrDefault();
                    updating = false;
                });
                TagText.TextChanged += (_, _) =>
                {
                    if (!updating)
                    {
                        value.AfterValueChanged(ScannedItem.WithTag(TagText.Text));
                    }
                };
            }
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

        public bool ShowTagRequiredIndicator
        {
            set => FindViewById<TextView>(Resource.Id.review_tag_required).SetVisibility(value);
        }

        public bool ShowSerialRequiredIndicator
        {
            set => FindViewById<TextView>(Resource.Id.review_serial_required).SetVisibility(value);
        }

        public string AssetTag
        {
            set => TagText.Text = value;
        }

        /// <summary>
        /// A tag that must be scanned cannot be typed.
        /// </summary>
        public bool MustScanTag
        {
            set => TagText.Enabled = !value;
        }

        public string SerialNumber
        {
            set => SerialText.Text = value;
        }

        public List<(string, string)> KeyFields
        {
            set
            {
                var rows = FindViewById<LinearLayout>(Resource.Id.review_key_fields);
                rows.RemoveAllViews();
                foreach (var (label, text) in value ?? new List<(string, string)>())
                {
                    rows.AddView(new TextView(activity) { Text = $"{label}: {text}" });
                }
            }
        }

        public EnterAssetsInputs FocusedInput =>
            TagText.HasFocus ? EnterAssetsInputs.Tag : SerialText.HasFocus ? EnterAssetsInputs.SerialNumber : EnterAssetsInputs.Other;

        public string ProductCode
        {
            set => FindViewById<TextView>(Resource.Id.review_product_code).SetTextAndVisibility(value);
        }

        public string Ownership
        {
            set => FindViewById<TextView>(Resource.Id.review_ownership).SetTextAndVisibility(value);
        }

        public string OwnedByHolder
        {
            set => FindViewById<TextView>(Resource.Id.review_owned_by_holder).Text = value;
        }

        public bool ShowOwnedByHolder
        {
            set => FindViewById<TextView>(Resource.Id.review_owned_by_holder).SetVisibility(value);
        }
    }
}
