using Android.App;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The review of the asset of an add-new action (AssetDetails as its step), on the review layout;
    /// further details go under the identifiers.
    /// </summary>
    public abstract class ReviewAssetDetailsActivity<TAdapter, TController> : BaseReviewAssetDetailsActivity<TAdapter, TController>
        where TAdapter : class, IAdapter
        where TController : BaseController<TAdapter, TController>
    {
        protected override int ContentViewId => Resource.Layout.review_asset_details;

        protected override int WarningMessageViewId => Resource.Id.review_warning;

        protected override int ReviewAssetIdentifiersComponentId => Resource.Id.review_identifiers;

        protected LinearLayout Details => FindViewById<LinearLayout>(Resource.Id.review_details);

        /// <summary>
        /// Shows one "label: value" line of the details.
        /// </summary>
        protected void ShowDetail(string label, string value) => RunOnUiThread(() => Details.AddView(new TextView(this) { Text = $"{label}: {value}" }));
    }

    /// <summary>
    /// A new or edited asset (add new), with Save and add more.
    /// </summary>
    [Activity]
    public class AssetDetailsReviewActivity : ReviewAssetDetailsActivity<IAssetDetailsReviewAdapter, AssetDetailsReviewController>, IAssetDetailsReviewAdapter
    {
        private Func<Task> saveAddMore;

        protected override void Localize()
        {
            FindViewById<Button>(Resource.Id.review_save_add_more).Click += async (_, _) => await (saveAddMore?.Invoke() ?? Task.CompletedTask);
        }

        public Func<Task> SaveAddMore
        {
            set
            {
                saveAddMore = value;
                FindViewById<Button>(Resource.Id.review_save_add_more).SetVisibility(value != null);
            }
        }

        public bool EnableSaveAddMore
        {
            set => FindViewById<Button>(Resource.Id.review_save_add_more).Enabled = value;
        }
    }

    /// <summary>
    /// A new or edited container (add container with key fields).
    /// </summary>
    [Activity]
    public class ContainerDetailsReviewActivity : ReviewAssetDetailsActivity<IContainerDetailsReviewAdapter, ContainerDetailsReviewController>, IContainerDetailsReviewAdapter
    {
    }

    /// <summary>
    /// A new or edited bulk tank, with its customer, capacity and install date.
    /// </summary>
    [Activity]
    public class BulkTankDetailsReviewActivity : ReviewAssetDetailsActivity<IBulkTankDetailsReviewAdapter, BulkTankDetailsReviewController>, IBulkTankDetailsReviewAdapter
    {
        public string Customer
        {
            set => ShowDetail(LocalizableStrings.LabelCustomer, value);
        }

        public string MaxCapacity
        {
            set => ShowDetail(LocalizableStrings.LabelCapacity, value);
        }

        public string InstallDate
        {
            set
            {
                FindViewById<TextView>(Resource.Id.review_install_date).Text = value;
                FindViewById(Resource.Id.review_install_date_row).SetVisibility(true);
            }
        }
    }

    /// <summary>
    /// A new or edited pack (or bundle), with the number of assets it holds.
    /// </summary>
    [Activity]
    public class ReviewBundleOrPackDetailsActivity : ReviewAssetDetailsActivity<IReviewBundleOrPackDetailsAdapter, ReviewBundleOrPackDetailsController>, IReviewBundleOrPackDetailsAdapter
    {
        public CustomAssetInfoField ContainedAssetQuantityField
        {
            set => RunOnUiThread(() => new CustomAssetInfoFieldRenderer(this, Details).Render(value));
        }
    }
}
