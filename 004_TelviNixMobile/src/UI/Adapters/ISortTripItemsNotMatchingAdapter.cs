/*
 * Adapter exposing a load-items grid, usable only with network connectivity.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface ISortTripItemsNotMatchingAdapter: IActionAdapter, IRequireNetworkConnectivity
    {
        ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
    }
}
