using Android.App;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class LoadTruckReviewItemsActivity : BaseReviewItemsActivity, IReviewItemsAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LoadTruckReviewItemsController.Create(this, GetData<IEnumerable<IEnteredItem>>() ?? []);
        }

        protected override bool ShowsDirections => false;
    }
}
