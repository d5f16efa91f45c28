/*
 * Contract for the inventory results view. Logic pushes summary rows, an error message and a
 * display type into the view, and supplies a callback for opening a result's details.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IFindInventoryResultsAdapter : IActionAdapter
{
    string ErrorMessage { set; }
    List<FindInventorySummaryRow> Results { set; }
    DisplayType DisplayType { set; }
    Func<InventorySummaryResult, Task>? ViewResultDetail { set; }
}
