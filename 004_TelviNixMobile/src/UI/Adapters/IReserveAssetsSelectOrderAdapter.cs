/*
 * Order selection for reserving assets. It has location and trip search rows and an order list,
 * plus callbacks for selecting orders, loading their line items and opening notes.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReserveAssetsSelectOrderAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter? LocationSearch { get; }
    ISearchableRowComponentAdapter? TripSearch { get; }
    List<TripOrderInfo>? Orders { set; }
    string? SelectedOrderNumber { set; }
    Action<Order>? OrderSelected { set; }
    bool AutoExpandOrderItems { set; }
    /// <summary>
    /// Called by the view to get an order's line items. The result may be null.
    /// </summary>
    Func<Order, List<OrderLineItem>?>? GetOrderDetails { set; }
    Func<string, string?, Task>? OpenNotesScreen { set; }
}
