/*
 * Service item screen listing service product codes, with async callbacks for scanning, adding or
 * updating, and removing a single item.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectServiceItemsAdapter : IActionAdapter
{
    List<ServiceProductCode> ServiceProductCodes { set; }
    Func<Task> Scan { set; }
    Func<Task> AddOrUpdateServiceProductCode { set; }
    Func<ServiceProductCode, Task> RemoveServiceProduct { set; }
}
