using Android.App;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class BranchTransferSelectTripOrderActivity : BaseSelectTripOrderActivity<Order>, IBranchTransferSelectTripOrderAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            BranchTransferSelectTripOrderController.Create(this);
        }
    }
}
