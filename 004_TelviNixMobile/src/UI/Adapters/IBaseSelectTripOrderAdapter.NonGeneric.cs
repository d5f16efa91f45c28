/*
 * Trip-order selection view: data and callbacks are pushed in through setters, while the trip
 * search component is only read.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseSelectTripOrderAdapter : IActionAdapter, ISupportContinue
{
    string LocationLabel { set; }
    string Location { set; }
    ISearchableRowComponentAdapter TripSearch { get; }
    List<Order> Orders { set; }
    Action<Order> OrderSelected { set; }
    Func<Task> Scan { set; }
    Order SelectedOrder { set; }
    /// <summary>
    /// Takes and returns nullable values, and the callback itself is optional.
    /// </summary>
    Func<Order?, List<OrderLineItem>?>? GetOrderDetails { set; }
    Func<string, string, Task>? OpenNotesScreen { set; }
    string ErrorMessage { set; }
}
