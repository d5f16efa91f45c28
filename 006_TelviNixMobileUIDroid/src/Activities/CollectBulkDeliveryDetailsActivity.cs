using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A bulk tank's delivery: the volume filled (or the initial and end readings), the lot number
    /// and whether planning ignores it.
    /// </summary>
    [Activity]
    public class CollectBulkDeliveryDetailsActivity : BaseModalActivity, ICollectBulkDeliveryDetailsAdapter
    {
        private Action onEndVolumeChanged;
        private Action switchVolumeEntryStyle;

        private EditText EndVolumeField => FindViewById<EditText>(Resource.Id.bulk_delivery_end_volume);

        private EditText LotNumberField => FindViewById<EditText>(Resource.Id.bulk_delivery_lot_number);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_bulk_delivery_details);
            LotNumberField.Hint = LocalizableStrings.LabelLotNumber;
            EndVolumeField.TextChanged += (_, _) => onEndVolumeChanged?.Invoke();
            FindViewById<Button>(Resource.Id.bulk_delivery_switch).Click += (_, _) => switchVolumeEntryStyle?.Invoke();
            CollectBulkDeliveryDetailsController.Create(this, GetOptions<CollectBulkDeliveryDetailsOptions>() ?? new CollectBulkDeliveryDetailsOptions());
        }

        public ICollectMeasurementComponentAdapter InitialVolume => FindViewById<CollectMeasurementComponent>(Resource.Id.bulk_delivery_volume);

        public string EndVolume
        {
            get => EndVolumeField.Text;
            set => EndVolumeField.Text = value;
        }

        public bool IgnoredInPlanning
        {
            get => FindViewById<CheckBox>(Resource.Id.bulk_delivery_ignored_in_planning).Checked;
            set => FindViewById<CheckBox>(Resource.Id.bulk_delivery_ignored_in_planning).Checked = value;
        }

        public string LotNumber
        {
            get => LotNumberField.Text;
            set => LotNumberField.Text = value;
        }

        public int LotNumberMaxLength
        {
            set => LotNumberField.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.bulk_delivery_instructions).SetTextAndVisibility(value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.bulk_delivery_warning).SetTextAndVisibility(value);
        }

        public Action OnEndVolumeChanged
        {
            set => onEndVolumeChanged = value;
        }

        /// <summary>
        /// With the volume filled shown, the end reading is hidden.
        /// </summary>
        public bool ShowVolumeFilled
        {
            set => FindViewById(Resource.Id.bulk_delivery_end).SetVisibility(!value);
        }

        public string SwitchVolumeEntryMenuTitle
        {
            set => FindViewById<Button>(Resource.Id.bulk_delivery_switch).Text = value;
        }

        public Action SwitchVolumeEntryStyle
        {
            set => switchVolumeEntryStyle = value;
        }
    }
}
