/*
 * Shows a review bundle's details on Android, with the activity acting as its own
 * IReviewBundleDetailsAdapter. The overrides hand the generic base activity its layout and view
 * ids, and callers of the adapter set the bundle quantity text through a write-only property.
 */
using Android.App;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.Localization;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class ReviewBundleDetailsActivity : BaseReviewAssetDetailsActivity<IReviewBundleDetailsAdapter, ReviewBundleDetailsController>, IReviewBundleDetailsAdapter
    {
        protected override int ContentViewId => Resource.Layout.review_bundle_details;
        protected override int WarningMessageViewId => Resource.Id.warning_message;
        protected override int ReviewAssetIdentifiersComponentId => Resource.Id.review_asset_info;

        protected override void Localize()
        {
            // The lot-number label view is reused here to show the bundle quantity caption.
            FindViewById<TextView>(Resource.Id.review_lot_number_label).Text = LocalizableStrings.BundleQuantityLabel;
        }

        /// <summary>
        /// Write-only: the value goes straight into the lot-number text view, so set it only once a
        /// content view holding review_lot_number is in place, or FindViewById yields null.
        /// </summary>
        public string BundleQuantity
        {
            set
            {
                FindViewById<TextView>(Resource.Id.review_lot_number).Text = value;
            }
        }
    }
}
