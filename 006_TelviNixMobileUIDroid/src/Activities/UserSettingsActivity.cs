using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The user's working location, truck (or deliver-from location) and delivery route, each picked
    /// from a search or by scanning its tag; Done keeps them and brings the sync they need.
    /// </summary>
    [Activity]
    public class UserSettingsActivity : BaseModalActivity, IUserSettingsAdapter
    {
        private Func<Task> scan;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.user_settings);
            FindViewById<Button>(Resource.Id.user_settings_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            UserSettingsController.Create(this);
        }

        public ISearchableRowComponentAdapter WorkingLocationRow => FindViewById<SearchableRowComponent>(Resource.Id.user_settings_working_location);

        public ISearchableRowComponentAdapter InventoryLocationRow => FindViewById<SearchableRowComponent>(Resource.Id.user_settings_inventory_location);

        public ISearchableRowComponentAdapter RouteRow => FindViewById<SearchableRowComponent>(Resource.Id.user_settings_route);

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public bool ShowInventoryLocationRow
        {
            set => FindViewById<SearchableRowComponent>(Resource.Id.user_settings_inventory_location).SetVisibility(value);
        }

        public bool ShowRouteRow
        {
            set => FindViewById<SearchableRowComponent>(Resource.Id.user_settings_route).SetVisibility(value);
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.user_settings_warning).SetTextAndVisibility(value);
            }
        }
    }
}
