using Android.App;
using Android.Widget;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The lines whose loaded quantity differs from the ordered one, each needing a difference
    /// reason: of a branch transfer, or of a sorted trip.
    /// </summary>
    [Activity]
    public class BranchTransferItemsNotMatchingActivity : BaseActionActivity, IBaseItemsNotMatchingAdapter, ISortTripItemsNotMatchingAdapter
    {
        private string warningMessage;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.items_not_matching);
            SetupActionBar(true);
            if (Action is SortTripAction)
            {
                SortTripItemsNotMatchingController.Create(this);
            }
            else
            {
                BranchTransferItemsNotMatchingController.Create(this);
            }
        }

        public ILoadItemsGridComponentAdapter LoadItemsGridComponent => FindViewById<LoadItemsGridComponent>(Resource.Id.load_items_grid);

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.items_not_matching_warning).SetTextAndVisibility(value);
            }
        }
    }
}
