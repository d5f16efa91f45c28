/*
 * Work order priorities screen with a product code search row, a work order list, a controls
 * visibility flag and an async refresh callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewWorkOrderPrioritiesAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter ProductCodeSearch { get; }
    List<WorkOrderInfo> WorkOrders { set; }
    bool ShowControls { set; }
    Func<Task> RefreshWorkOrders { set; }
}
