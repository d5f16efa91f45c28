using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Google.Android.Material.Navigation;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The home screen's drawer: who is signed in, the last sync, the unsynced records, the working
    /// location, truck and route, and a menu to sync, open the settings and printers, and log out.
    /// Tapping the working location or the truck opens the screen that changes it.
    /// </summary>
    public class HomeDrawerFragment : BaseDialogFragment, IHomeDrawerAdapter
    {
        private readonly Dictionary<int, Func<Task>> menuActions = new Dictionary<int, Func<Task>>();
        private string inventoryLocationLabel = LocalizableStrings.DrawerTruck;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.home_drawer, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Navigation.InflateMenu(Resource.Menu.home_drawer);
            Navigation.NavigationItemSelected += async (_, e) => await menuActions.GetValueOrDefault(e.MenuItem.ItemId).SafeInvokeAsync();
            view.FindViewById(Resource.Id.drawer_working_location).Click += (_, _) => Open<SetWorkingLocationActivity>();
            view.FindViewById(Resource.Id.drawer_inventory_location).Click += (_, _) => Open<DrawerSelectTruckActivity>();

            HomeDrawerController.Create(this, (IHomeAdapter)Activity);
        }

        private NavigationView Navigation => View.FindViewById<NavigationView>(Resource.Id.drawer_menu);

        private TextView Text(int id) => View.FindViewById<TextView>(id);

        private void ShowItem(int id, bool visible) => Navigation.Menu.FindItem(id).SetVisible(visible);

        private void EnableItem(int id, bool enabled) => Navigation.Menu.FindItem(id).SetEnabled(enabled);

        /// <summary>
        /// The truck and working location screens are the drawer's own; the home screen refreshes,
        /// and runs the sync they ask for, once they close.
        /// </summary>
        private void Open<TActivity>()
        {
            CloseDrawer();
            Activity.StartActivity(new Android.Content.Intent(Activity, typeof(TActivity)));
        }

        public string LastSynced
        {
            set => Text(Resource.Id.drawer_last_synced).Text = $"{LocalizableStrings.DrawerLastSynced}: {value}";
        }

        public string UnsyncedCount
        {
            set => Text(Resource.Id.drawer_unsynced_count).Text = $"{LocalizableStrings.DrawerUnsyncedRecords}: {value}";
        }

        public bool UnsyncedVisible
        {
            set
            {
                Text(Resource.Id.drawer_unsynced_count).SetVisibility(value);
                ShowItem(Resource.Id.drawer_unsynced_records, value);
            }
        }

        public bool SyncEnabledDrawer
        {
            set => EnableItem(Resource.Id.drawer_sync, value);
        }

        public string UnsignedDeliveriesMessage
        {
            set => Text(Resource.Id.drawer_unsigned_deliveries).SetTextAndVisibility(value);
        }

        public string WorkingLocation
        {
            set => Text(Resource.Id.drawer_working_location).Text = $"{LocalizableStrings.DrawerLocation}: {value}";
        }

        public bool WorkingLocationVisible
        {
            set => Text(Resource.Id.drawer_working_location).SetVisibility(value);
        }

        public string InventoryLocationLabel
        {
            set => inventoryLocationLabel = value;
        }

        public string InventoryLocation
        {
            set => Text(Resource.Id.drawer_inventory_location).Text = $"{inventoryLocationLabel}: {value}";
        }

        public bool InventoryLocationVisible
        {
            set => Text(Resource.Id.drawer_inventory_location).SetVisibility(value);
        }

        public string Route
        {
            set => Text(Resource.Id.drawer_route).Text = $"{LocalizableStrings.DrawerRoute}: {value}";
        }

        public bool RouteVisible
        {
            set => Text(Resource.Id.drawer_route).SetVisibility(value);
        }

        public bool UserSettingsEnabled
        {
            set => EnableItem(Resource.Id.drawer_user_settings, value);
        }

        public bool ReceiptPrinterSettingsVisible
        {
            set => ShowItem(Resource.Id.drawer_receipt_printer, value);
        }

        public bool LabelPrinterSettingsVisible
        {
            set => ShowItem(Resource.Id.drawer_label_printer, value);
        }

        public string User
        {
            set => Text(Resource.Id.drawer_user).Text = $"{LocalizableStrings.DrawerSignedInAs}: {value}";
        }

        public Func<Task> SyncFromDrawer
        {
            set => menuActions[Resource.Id.drawer_sync] = value;
        }

        public Func<Task> OpenUserSettings
        {
            set => menuActions[Resource.Id.drawer_user_settings] = value;
        }

        public Func<Task> OpenAppSettings
        {
            set => menuActions[Resource.Id.drawer_app_settings] = value;
        }

        public Func<Task> OpenReceiptPrinterSettings
        {
            set => menuActions[Resource.Id.drawer_receipt_printer] = value;
        }

        public Func<Task> OpenLabelPrinterSettings
        {
            set => menuActions[Resource.Id.drawer_label_printer] = value;
        }

        public Func<Task> OpenUnsynced
        {
            set => menuActions[Resource.Id.drawer_unsynced_records] = value;
        }

        public Func<Task> LogOut
        {
            set => menuActions[Resource.Id.drawer_log_out] = value;
        }

        public Action DrawerOpened { protected get; set; }

        public Action RefreshDrawer { protected get; set; }

        public void CloseDrawer() => Activity.FindViewById<DrawerLayout>(Resource.Id.home_drawer_layout)?.CloseDrawers();
    }
}
