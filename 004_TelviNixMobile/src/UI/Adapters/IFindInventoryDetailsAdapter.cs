/*
 * Contract for a modal that shows inventory detail rows. Logic pushes rows, an error message and
 * the show-all button's text and visibility into the view, and supplies callbacks the view can
 * invoke.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IFindInventoryDetailsAdapter : IModalAdapter
{
    string ShowAllButtonText { set; }
    string ErrorMessage { set; }
    List<FindInventoryDetailRow> Results { set; }
    bool ShowAllButtonVisible { set; }
    Func<InventoryDetailResult, Task>? ExecuteAssetSearch { set; }
    Action? ShowAllAtLocation { set; }
}
