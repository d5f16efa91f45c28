/*
 * Joins several adapter interfaces for reviewing bundle details, adding a write-only bundle
 * quantity string.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IReviewBundleDetailsAdapter : IBaseAssetDetailsReviewAdapter, IOnlineAssetValidationAdapter, IActionAdapter, IAdapter, IRequireNetworkConnectivity
    {
        string BundleQuantity { set; }
    }
}
