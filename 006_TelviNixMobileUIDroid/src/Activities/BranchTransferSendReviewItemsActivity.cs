using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class BranchTransferSendReviewItemsActivity : BaseReviewItemsActivity, IReviewItemsAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            BranchTransferSendReviewItemsController.Create(this, GetOptions<BranchTransferReviewItemsOptions>());
        }
    }
}
