/*
 * Secondary holder selection for a customer audit. Holders go in and SelectedHolders reads the
 * picks, while add, delete-selected, cancel and deselect operations and a context menu flag manage
 * the list.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectSecondaryHoldersForCustomerAuditAdapter : IActionAdapter
{
    IEnumerable<Holder> SecondaryHolders { set; }
    IEnumerable<Holder> SelectedHolders { get; }
    Action OnSelectionChanged { set; }
    Func<Task> AddHolder { set; }
    void DeselectAll();
    Action CancelSelections { set; }
    Func<Task> DeleteSelectedHolders { set; }
    bool ShowContextMenu { set; }
    string Instructions { set; }
    string NotScannedAssetCollectionAlert { set; }
}
