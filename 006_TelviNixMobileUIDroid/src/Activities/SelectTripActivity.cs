using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Choosing the trip of a truck action from the server's trips: the trip to load
    /// (LoadTruckSelectTrip), the trip to sort (SortTripSelectTrip), or the truck and then its trip to unload (UnloadTripTruckSelectTruck).
    /// </summary>
    [Activity]
    public class SelectTripActivity : BaseActionActivity, ISelectTripAdapter, IUnloadTripTruckSelectTruckAdapter
    {
        private string warningMessage;
        private Func<Task> scan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_trip);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.select_trip_scan).Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            if (Action is Actions.UnloadTruckAction)
            {
                FindViewById<SearchableRowComponent>(Resource.Id.select_trip_truck).SetVisibility(true);
                UnloadTripTruckSelectTruckController.Create(this);
            }
            else if (Action is Actions.SortTripAction)
            {
                SortTripSelectTripController.Create(this);
            }
            else
            {
                LoadTruckSelectTripController.Create(this);
            }
        }

        public ISearchableListComponentAdapter TripSearch => FindViewById<SearchableListComponent>(Resource.Id.select_trip_search);

        ISearchableListComponentAdapter IUnloadTripTruckSelectTruckAdapter.TripSearch => TripSearch;

        public ISearchableRowComponentAdapter TruckSearch => FindViewById<SearchableRowComponent>(Resource.Id.select_trip_truck);

        public Func<Task> Scan
        {
            set
            {
                scan = value;
                FindViewById<Button>(Resource.Id.select_trip_scan).SetVisibility(value != null);
            }
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.select_trip_warning).SetTextAndVisibility(value);
            }
        }
    }
}
