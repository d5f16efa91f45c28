using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// What the truck holds by product since it was last unloaded, with adding to it and printing
    /// the manifest; tapping a product opens its lines.
    /// </summary>
    [Activity]
    public class TruckLoadInventorySummaryActivity : BaseActionActivity, ITruckLoadInventorySummaryAdapter
    {
        private Func<Task> addToInventoryAsync;
        private Func<Task> printInventory;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.truck_load_inventory_summary);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.truck_inventory_add).Click += async (_, _) => await (addToInventoryAsync?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.truck_inventory_print).Click += async (_, _) => await (printInventory?.Invoke() ?? Task.CompletedTask);
            TruckLoadInventorySummaryController.Create(this);
        }

        public Func<Task> AddToInventoryAsync
        {
            set
            {
                addToInventoryAsync = value;
                FindViewById<View>(Resource.Id.truck_inventory_add).SetVisibility(value != null);
            }
        }

        public Func<Task> PrintInventory
        {
            set
            {
                printInventory = value;
                FindViewById<View>(Resource.Id.truck_inventory_print).SetVisibility(value != null);
            }
        }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.truck_inventory_warning).SetTextAndVisibility(value); }

        public string TruckName { set => FindViewById<TextView>(Resource.Id.truck_inventory_truck_name).Text = value; }

        public ITruckLoadInventorySummaryGridComponentAdapter TruckLoadInventorySummaryGridComponentAdapter => FindViewById<TruckLoadInventoryGridComponent>(Resource.Id.truck_inventory_grid);

        public bool ShowSummaryComponentAndToolbar { set => FindViewById<View>(Resource.Id.truck_inventory_summary).SetVisibility(value); }
    }
}
