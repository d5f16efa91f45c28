using Android.App;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The trip's sorted items, with a scan button that selects the scanned item while none is
    /// selected.
    /// </summary>
    [Activity]
    public class SortTripReviewItemsActivity : BaseReviewItemsActivity, ISortTripReviewItemsAdapter
    {
        private Func<Task> scan;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            FindViewById<Button>(Resource.Id.review_items_scan).Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            SortTripReviewItemsController.Create(this, GetOptions<SortTripReviewItemsOptions>());
        }

        public Func<Task> Scan
        {
            set
            {
                scan = value;
                ScanToolBarVisible = value != null;
            }
        }

        public bool ScanToolBarVisible
        {
            set => FindViewById<Button>(Resource.Id.review_items_scan).SetVisibility(value);
        }
    }
}
