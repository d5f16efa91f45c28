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
    /// The start of a physical inventory at the user's location: the audit type and the use state counted.
    /// </summary>
    [Activity]
    public class PhysicalInventoryDetailsActivity : BaseActionActivity, IPhysicalInventoryDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.physical_inventory_details);
            SetupActionBar(true);
            PhysicalInventoryDetailsController.Create(this);
        }

        public string LocationName { set => FindViewById<TextView>(Resource.Id.physical_inventory_location).SetTextAndVisibility(value); }

        public ISearchableRowComponentAdapter AuditTypeRow => FindViewById<SearchableRowComponent>(Resource.Id.physical_inventory_audit_type);

        public ISearchableRowComponentAdapter UseStateRow => FindViewById<SearchableRowComponent>(Resource.Id.physical_inventory_use_state);
    }
}
