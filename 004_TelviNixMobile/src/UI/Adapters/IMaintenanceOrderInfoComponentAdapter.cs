/*
 * Maintenance order info component. It exposes truck, customer and trip search rows, and receives
 * inputs, visibility flags, a warning and callbacks from logic.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceOrderInfoComponentAdapter
{
    ISearchableRowComponentAdapter? TruckSearch { get; }
    ISearchableRowComponentAdapter? CustomerSearch { get; }
    ISearchableRowComponentAdapter? TripSearch { get; }
    Input<ScannedItem>? WorkOrderNumberInput { set; }
    string? WorkOrderNumber { set; }
    Input<string>? PurchaseOrderInput { set; }
    Input<string>? NotesInput { set; }
    Func<Task>? Scan { set; }
    bool ShowTruck { set; }
    bool ShowTrip { set; }
    /// <summary>
    /// Callback the view invokes so that logic can check a work order number, which may be null,
    /// together with a boolean argument.
    /// </summary>
    Action<string?, bool>? ValidateWorkOrderNumber { set; }
    string? WarningMessage { set; }
    #region "Work order number required"
    bool WorkOrderNumberRequired { set; }
    #endregion "Work order number required"
    #region "TP show prices option"
    bool IsShowPricesCheckBoxVisible { set; }
    bool ShowPrices { set; }
    /// <summary>
    /// Callback the view invokes with the new checkbox value when the show-prices option changes.
    /// </summary>
    Action<bool>? ShowPricesChanged { set; }
    #endregion "TP show prices option"
}
