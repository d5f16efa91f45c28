/*
 * Bulk tank review view that adds customer, maximum capacity and install date to the base asset
 * review.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBulkTankDetailsReviewAdapter : IBaseAssetDetailsReviewAdapter
{
    string Customer { set; }
    string MaxCapacity { set; }
    string InstallDate { set; }
}
