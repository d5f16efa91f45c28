using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// What the trip to load holds: its lines (summary) or each item sorted for it (details).
    /// </summary>
    [Activity]
    public class LoadTruckTripLineItemsActivity : BaseActionActivity, ILoadTruckTripLineItemsAdapter
    {
        private Action switchSummaryDetailsClicked;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.load_truck_trip_line_items);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.trip_items_switch).Click += (_, _) => switchSummaryDetailsClicked?.Invoke();
            LoadTruckTripLineItemsController.Create(this);
        }

        public string TripNumber { set => FindViewById<TextView>(Resource.Id.trip_items_trip_number).Text = value; }

        public string TruckName { set => FindViewById<TextView>(Resource.Id.trip_items_truck_name).Text = value; }

        public ILoadItemsGridComponentAdapter LoadItemsGridComponent => FindViewById<LoadItemsGridComponent>(Resource.Id.load_items_grid);

        public List<LoadTruckItem> AllItems
        {
            set => FindViewById<ListView>(Resource.Id.trip_items_details).Adapter = new ItemWithDetailAdapter(this,
                (value ?? []).Select(i => new ItemWithDetail { Id = i.AssetId, Item = i.DisplayName, Detail = i.DisplayDetails }).ToList(), null);
        }

        public void ShowSummary() => ShowDetails(false);

        public void ShowDetails() => ShowDetails(true);

        private void ShowDetails(bool details)
        {
            FindViewById<View>(Resource.Id.trip_items_details).SetVisibility(details);
            FindViewById<View>(Resource.Id.load_items_grid).SetVisibility(!details);
        }

        public Action SwitchSummaryDetailsClicked { set => switchSummaryDetailsClicked = value; }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.trip_items_warning).SetTextAndVisibility(value);
            }
        }
    }
}
