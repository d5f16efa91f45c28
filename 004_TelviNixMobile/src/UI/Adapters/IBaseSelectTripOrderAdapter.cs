/*
 * Generic view for selecting a trip order of any BaseOrder type. The controller sets the order
 * list, the current selection and location text, and receives the user's choice through
 * OrderSelected.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseSelectTripOrderAdapter<TOrder> : 
    IActionAdapter where TOrder : BaseOrder
{
    string LocationLabel { set; }
    string Location { set; }
    ISearchableRowComponentAdapter TripSearch { get; }
    List<TOrder> Orders { set; }
    Action<TOrder> OrderSelected { set; }
    Func<Task> Scan { set; }
    TOrder SelectedOrder { set; }
    /// <summary>
    /// The view calls back into the controller to get an order's line items, passing the order and
    /// receiving the list.
    /// </summary>
    Func<TOrder, List<OrderLineItem>> GetOrderDetails { set; }
    Func<string, string, Task> OpenNotesScreen { set; }
    string ErrorMessage { set; }
}
