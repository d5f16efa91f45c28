using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The lines of a delivery that differ from its order, each needing a difference reason.
    /// </summary>
    [Activity]
    public class DeliveryItemsNotMatchingActivity : BaseActionActivity, IDeliveryItemsNotMatchingAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_items_not_matching);
            SetupActionBar(true);
            DeliveryItemsNotMatchingController.Create(this);
        }

        public IDeliveryPodAssetGridComponentAdapter AssetGridComponent => FindViewById<DeliveryPodAssetGridComponent>(Resource.Id.delivery_items_grid);
    }
}
