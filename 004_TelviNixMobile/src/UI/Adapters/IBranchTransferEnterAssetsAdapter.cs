/*
 * View for entering branch-transfer assets, which requires connectivity and offers scan, key-in,
 * add, review and pause actions over a load-items grid.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Adapters;

public interface IBranchTransferEnterAssetsAdapter :
   IActionAdapter, IRequireNetworkConnectivity
{
    ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
    Func<Task> AddLineItem { set; }
    Func<Task> ReviewLineItems { set; }
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    Action Pause { set; }
    /// <summary>
    /// Shows the identifier of the most recently added asset as text set by the controller.
    /// </summary>
    string LastAddedAssetIdentifier { set; }
    bool ShowBottomActionBar { set; }
}
