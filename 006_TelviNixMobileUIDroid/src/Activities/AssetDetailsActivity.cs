using Android.App;
using Android.Content;
using Android.OS;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// An asset looked up on the server (AssetDetails opened with AssetDetailsOptions): its details,
    /// history, notes, container items and parent container.
    /// </summary>
    [Activity]
    public class AssetDetailsActivity : BaseModalActivity, IAssetDetailsAdapter
    {
        /// <summary>
        /// The AssetDetails view: with the asset to look up it is this screen; as a step of an
        /// add-new action it is the review of the action's asset that fits the action.
        /// </summary>
        public static void Open(BaseActivity parent, MobileViews view, IControllerOptions options, object key)
        {
            var activity = options is AssetDetailsOptions ? typeof(AssetDetailsActivity) : AppData.CurrentAction switch
            {
                MakeBundleAction => typeof(ReviewBundleDetailsActivity),
                BaseMakeBundleOrPackAction => typeof(ReviewBundleOrPackDetailsActivity),
                AddContainerWithKeyFieldsAction => typeof(ContainerDetailsReviewActivity),
                AddBulkTankAction => typeof(BulkTankDetailsReviewActivity),
                _ => typeof(AssetDetailsReviewActivity)
            };
            var intent = new Intent(parent, activity);
            intent.PutExtra(NavigationData.Key, (string)key);
            parent.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.asset_details);
            AssetDetailsController.Create(this, GetOptions<AssetDetailsOptions>());
        }

        public IAssetSearchComponentAdapter AssetSearchComponent => FindViewById<AssetSearchComponent>(Resource.Id.asset_details_search);
    }
}
