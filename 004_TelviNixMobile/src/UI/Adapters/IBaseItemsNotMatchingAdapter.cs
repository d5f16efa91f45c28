/*
 * Base view for items that do not match, which requires network connectivity and shows a
 * load-items grid.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseItemsNotMatchingAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
}
