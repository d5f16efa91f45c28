/*
 * Review screen for entered items. The controller supplies the items and a formatter, and the
 * screen reports picks through ItemSelected and SelectedItems. SelectItems applies a predicate,
 * and its deselectOthers flag defaults to false.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewItemsAdapter : IModalAdapter, IRequireNetworkConnectivity
{
    IContextMenuComponentAdapter ContextMenuComponent { get; }
    List<IEnteredItem> EnteredItems { set; }
    void DeselectAllItems();
    IEnumerable<IEnteredItem> SelectedItems { get; }
    Action ItemSelected { set; }
    void SelectItems(Func<IEnteredItem, bool> shouldSelect, bool deselectOthers = false);
    EnteredItemFormatter EnteredItemFormatter { set; }
}
