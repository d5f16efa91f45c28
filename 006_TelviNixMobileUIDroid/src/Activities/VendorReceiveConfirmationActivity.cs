using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The vendor receipt's last step: the summary of what was received (assets, product code,
    /// ownership, lot, purchase order, owner).
    /// </summary>
    [Activity]
    public class VendorReceiveConfirmationActivity : BaseActionActivity, IVendorReceiveConfirmationAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.action_summary);
            VendorReceiveConfirmationController.Create(this);
        }

        public List<ActionSummaryItem> SummaryData
        {
            set => FindViewById<ListView>(Resource.Id.summary_list).Adapter = new ActionSummaryAdapter(this, value);
        }
    }
}
