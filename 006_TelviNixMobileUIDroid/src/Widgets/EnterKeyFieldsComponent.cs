using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// An asset's serial number (typed or scanned) and its key fields, each drawn by the custom
    /// asset info renderer for its data type.
    /// </summary>
    public class EnterKeyFieldsComponent : LinearLayout, IEnterKeyFieldsComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<Task> scanSerialNumber;

        public EnterKeyFieldsComponent(Context context) : this(context, null)
        {
        }

        public EnterKeyFieldsComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.enter_key_fields_component, this, true);

            FindViewById<EditText>(Resource.Id.key_fields_serial).Hint = LocalizableStrings.LabelSerialNumber;
            FindViewById<ImageView>(Resource.Id.key_fields_serial_scan).Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
        }

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.key_fields_warning).Text;
            set => activity.RunOnUiThread(() => FindViewById<TextView>(Resource.Id.key_fields_warning).SetTextAndVisibility(value));
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.key_fields_instructions).SetTextAndVisibility(value);
        }

        public Input<string> SerialNumber
        {
            set => activity.BindInput(FindViewById<EditText>(Resource.Id.key_fields_serial), value);
        }

        public Func<Task> ScanSerialNumber
        {
            set => scanSerialNumber = value;
        }

        public bool ShowSerialNumber
        {
            set => FindViewById<View>(Resource.Id.key_fields_serial_row).SetVisibility(value);
        }

        public IEnumerable<CustomAssetInfoField> KeyFields
        {
            set
            {
                var fields = FindViewById<LinearLayout>(Resource.Id.key_fields_fields);
                fields.RemoveAllViews();
                var renderer = new CustomAssetInfoFieldRenderer(activity, fields);
                foreach (var keyField in value ?? Enumerable.Empty<CustomAssetInfoField>())
                {
                    renderer.Render(keyField);
                }
            }
        }
    }
}
