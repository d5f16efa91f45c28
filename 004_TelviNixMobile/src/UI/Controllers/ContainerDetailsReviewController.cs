/*
 * Review screen for the details of a container added with key fields; all behaviour comes from the
 * base review-details controller, with only MapToFullProductCode overridden to return false.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ContainerDetailsReviewController : BaseReviewAssetDetailsController<IContainerDetailsReviewAdapter, AddContainerWithKeyFieldsAction, ContainerDetailsReviewController>
    {
        public ContainerDetailsReviewController(IContainerDetailsReviewAdapter adapter)
            : base(adapter) { }

        protected override bool MapToFullProductCode
        {
            get { return false; }
        }
    }
}
