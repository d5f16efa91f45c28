/*
 * Controller for reviewing bundle details; it reuses the shared review base, turns off mapping to
 * the full product code, and copies the bundle quantity from the make-bundle action to the
 * adapter.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewBundleDetailsController : BaseReviewAssetDetailsController<IReviewBundleDetailsAdapter, MakeBundleAction, ReviewBundleDetailsController>
    {
        public ReviewBundleDetailsController(IReviewBundleDetailsAdapter adapter)
            : base(adapter)
        {
        }

        protected override bool MapToFullProductCode => false;

        protected override void InitializeAdditionalProperties()
        {
            Adapter.BundleQuantity = Action.BundleQuantity;
        }
    }
}
