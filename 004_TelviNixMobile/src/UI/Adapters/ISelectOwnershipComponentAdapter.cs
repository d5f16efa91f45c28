/*
 * Ownership picker with a list, a preselected value, a selection callback and an async scan
 * callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectOwnershipComponentAdapter
{
    List<Ownership> Ownerships { set; }
    Ownership SelectedOwnership { set; }
    Action<Ownership> OwnershipSelected { set; }
    Func<Task> ScanOwnership { set; }
}
