/*
 * Bundle or pack review screen that combines base asset review and online validation with a field
 * for the contained quantity.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewBundleOrPackDetailsAdapter : IBaseAssetDetailsReviewAdapter, IOnlineAssetValidationAdapter
{
    CustomAssetInfoField ContainedAssetQuantityField { set; }
}
