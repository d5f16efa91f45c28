using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The rack fill's first step: the rack and the asset family it fills (each row opens its search),
    /// the fill pressure where the family is filled by pressure, and a scan for any of them.
    /// </summary>
    [Activity]
    public class FillEnterRackInfoActivity : BaseActionActivity, IFillEnterRackInfoAdapter, IEnterRackInfoComponentAdapter
    {
        private Func<Task> scan;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.fill_enter_rack_info);

            FindViewById<TextView>(Resource.Id.rack_info_pressure_label).Text = LocalizableStrings.LabelPressure;
            var scanButton = FindViewById<Button>(Resource.Id.rack_info_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();

            FillEnterRackInfoController.Create(this);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public IEnterRackInfoComponentAdapter EnterRackInfoComponent => this;

        public ISearchableRowComponentAdapter RackSearch => FindViewById<SearchableRowComponent>(Resource.Id.rack_info_rack);

        public ISearchableRowComponentAdapter AssetFamilySearch => FindViewById<SearchableRowComponent>(Resource.Id.rack_info_asset_family);

        public bool PressureVisible
        {
            set => FindViewById(Resource.Id.rack_info_pressure_row).SetVisibility(value);
        }

        public ICollectMeasurementComponentAdapter Pressure => FindViewById<CollectMeasurementComponent>(Resource.Id.rack_info_pressure);

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.rack_info_warning).SetTextAndVisibility(value);
            }
        }
    }
}
