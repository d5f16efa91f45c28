using System.Globalization;
using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// One valve of a bundle or pack (CollectValveDetails): its serial number, type, connection type,
    /// manufacturer and manufacture date (tapped, the date picker opens).
    /// </summary>
    [Activity]
    public class CollectValveDetailsActivity : BaseSecondaryWorkflowActivity, ICollectValveDetailsAdapter
    {
        private Input<DateTime?> manufactureDate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_valve_details);
            FindViewById<EditText>(Resource.Id.valve_serial).Hint = LocalizableStrings.LabelSerialNumber;
            var date = FindViewById<TextView>(Resource.Id.valve_manufacture_date);
            date.Click += (_, _) => new DatePickerFragment(null, manufactureDate?.Value, picked =>
            {
                manufactureDate.Value = picked;
                date.Text = picked.ToShortDateStringZero(CultureInfo.CurrentCulture);
            }, maxDate: DateTime.Now).Show(SupportFragmentManager, "manufactureDate");
            var options = Workflow?.GetData<CollectValveDetailsOptions>(Workflow.WorkflowOptionsKey) ?? NavigationData.For(Intent).GetOptions<CollectValveDetailsOptions>();
            CollectValveDetailsController.Create(this, options ?? new CollectValveDetailsOptions());
        }

        public Input<string> ValveSerialNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.valve_serial), value);
        }

        public Input<DateTime?> ManufactureDate
        {
            set
            {
                manufactureDate = value;
                FindViewById<TextView>(Resource.Id.valve_manufacture_date).Text = value?.Value?.ToShortDateStringZero(CultureInfo.CurrentCulture);
            }
        }

        public ISearchableRowComponentAdapter ValveTypeRow => FindViewById<SearchableRowComponent>(Resource.Id.valve_type);

        public ISearchableRowComponentAdapter ConnectionTypeRow => FindViewById<SearchableRowComponent>(Resource.Id.valve_connection_type);

        public ISearchableRowComponentAdapter ManufacturerRow => FindViewById<SearchableRowComponent>(Resource.Id.valve_manufacturer);
    }
}
