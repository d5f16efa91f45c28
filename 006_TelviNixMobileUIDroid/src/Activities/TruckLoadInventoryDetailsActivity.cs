using Android.App;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The truck load lines of one product, with their totals and the button that amends them.
    /// </summary>
    [Activity]
    public class TruckLoadInventoryDetailsActivity : BaseModalActivity, ITruckLoadInventoryDetailsAdapter
    {
        private Func<Task> amendLineItemAsync;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.truck_load_inventory_details);
            FindViewById<Button>(Resource.Id.truck_inventory_amend).Click += async (_, _) => await (amendLineItemAsync?.Invoke() ?? Task.CompletedTask);
            TruckLoadInventoryDetailsController.Create(this);
        }

        public Func<Task> AmendLineItemAsync { set => amendLineItemAsync = value; }

        public ITruckLoadInventoryDetailsGridComponentAdapter TruckLoadInventoryDetailsGridComponentAdapter => FindViewById<TruckLoadInventoryGridComponent>(Resource.Id.truck_inventory_grid);

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.truck_inventory_warning).SetTextAndVisibility(value); }
    }
}
