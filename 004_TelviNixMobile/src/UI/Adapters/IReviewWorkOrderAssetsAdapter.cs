/*
 * Work order asset review screen. The controller sets summary text, completion state, quantities,
 * and the entered items with their formatter, then reads picks back through SelectedItems.
 * EnteredItems, unlike most members here, can also be read back. The context menu and not-scanned
 * quantity editing are nested components.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewWorkOrderAssetsAdapter : IModalAdapter
{
    string WarningMessage { set; }
    bool ShowSummary { set; }
    bool IsCompleted { set; }
    string FilledQuantity { set; }
    string OrderedQuantity { set; }
    string Note { set; }
    string ItemName { set; }
    string ItemDescription { set; }
    List<IEnteredItem> EnteredItems { get; set; }
    Action OnItemSelected { set; }
    IEnumerable<IEnteredItem> SelectedItems { get; }
    void DeselectAllAssets();
    IContextMenuComponentAdapter ContextMenu { get; }
    EnteredItemFormatter EnteredItemFormatter { set; }
    IEditNotScannedQuantityComponentAdapter EditNotScannedQuantityComponent { get; }
}
