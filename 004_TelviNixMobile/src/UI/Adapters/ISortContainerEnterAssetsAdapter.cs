/*
 * Container sort entry screen that needs connectivity. Scan, key-in, pause, restart and
 * add-product callbacks add entries; the controller sets the tag, the last identifier, the count
 * and the entered items, and reads SelectedItems. Editing uses AssetSelected, DeleteSelected,
 * CancelEdit and DeselectAllAssets, ShowContextualMenu and ShowToolbar are separate display calls,
 * and AddMenuItem registers a titled async menu action.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISortContainerEnterAssetsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    Action Pause { set; }
    Func<Task> Restart { set; }
    Func<Task> AddProduct { set; }
    Action AssetSelected { set; }
    Func<Task> DeleteSelected { set; }
    Action CancelEdit { set; }
    string ContainerTag { set; }
    string LastAddedAssetIdentifier { set; }
    string EnteredItemCount { set; }
    List<IEnteredItem> EnteredItems { set; }
    IEnumerable<IEnteredItem> SelectedItems { get; }
    bool ShowTableHeader { set; }
    void DeselectAllAssets();
    void ShowContextualMenu();
    void ShowToolbar();
    void AddMenuItem(string title, Func<Task> func);
}
