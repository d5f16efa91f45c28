using System.Globalization;
using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The customer of a new bulk tank, its capacity and install date (CollectBulkTankInfo); tapping
    /// the date opens the date picker.
    /// </summary>
    [Activity]
    public class CollectBulkTankInfoActivity : BaseActionActivity, ICollectBulkTankInfoAdapter
    {
        private Input<DateTime?> installDate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_bulk_tank_info);
            SetupActionBar(true);
            var date = FindViewById<TextView>(Resource.Id.bulk_tank_install_date);
            date.Click += (_, _) => new DatePickerFragment(null, installDate?.Value, picked =>
            {
                installDate.Value = picked;
                date.Text = picked.ToShortDateStringZero(CultureInfo.CurrentCulture);
            }, maxDate: DateTime.Now).Show(SupportFragmentManager, "installDate");
            CollectBulkTankInfoController.Create(this);
        }

        public ISearchableRowComponentAdapter CustomerSearch => FindViewById<SearchableRowComponent>(Resource.Id.bulk_tank_customer);

        public bool ShowMaxCapacity
        {
            set => FindViewById(Resource.Id.bulk_tank_max_capacity).SetVisibility(value);
        }

        public bool ShowInstallDate
        {
            set => FindViewById(Resource.Id.bulk_tank_install_date_row).SetVisibility(value);
        }

        public Input<DateTime?> InstallDate
        {
            set
            {
                installDate = value;
                FindViewById<TextView>(Resource.Id.bulk_tank_install_date).Text = value?.Value?.ToShortDateStringZero(CultureInfo.CurrentCulture);
            }
        }

        public ICollectMeasurementComponentAdapter MaxCapacity => FindViewById<CollectMeasurementComponent>(Resource.Id.bulk_tank_max_capacity);
    }
}
