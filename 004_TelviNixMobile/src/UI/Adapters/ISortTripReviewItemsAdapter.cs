/*
 * Sort trip item review modal. Items and a formatter go in, SelectedItems reads the selection and
 * ItemSelected signals it. SelectEntry picks by position and SelectItems by predicate, with
 * deselectOthers defaulting to false; the scan toolbar can be shown or hidden.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISortTripReviewItemsAdapter : IModalAdapter
{
    IContextMenuComponentAdapter ContextMenuComponent { get; }
    List<IEnteredItem> EnteredItems { set; }
    void DeselectAllItems();
    IEnumerable<IEnteredItem> SelectedItems { get; }
    Action ItemSelected { set; }
    void SelectEntry(int position);
    void SelectItems(Func<IEnteredItem, bool> shouldSelect, bool deselectOthers = false);
    bool ScanToolBarVisible { set; }
    Func<Task> Scan { set; }
    EnteredItemFormatter EnteredItemFormatter { set; }
}
