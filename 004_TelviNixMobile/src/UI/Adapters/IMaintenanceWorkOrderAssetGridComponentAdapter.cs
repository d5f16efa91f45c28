/*
 * Work order asset grid. Logic sets the line items and the price display flags. The view reports
 * selection, long press, pull-down and completion through callbacks, and exposes the selected
 * items.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceWorkOrderAssetGridComponentAdapter
{
    /// <summary>
    /// Unlike most members, this can be read back, so logic can get the items currently shown.
    /// </summary>
    IEnumerable<OrderLineItem>? LineItems { get; set; }
    Func<OrderLineItem, Task>? LineItemSelected { set; }
    Action<OrderLineItem>? SetHardGoodsCompleted { set; }
    Func<OrderLineItem, Task>? LineItemOnLongPress { set; }
    Func<Task>? OnPullDownGesture { set; }
    Action? OnSelectionChanged { set; }
    List<OrderLineItem>? SelectedOrderLineItems { get; }
    void SelectLineItem(int position);
    void UnselectLineItem(int position);
    #region TP fields
    bool ShowPrices { set; }
    bool AlwaysShowPrices { set; }
    bool ShowPriceSubtotal { set; }
    bool ShowShipTotalQuantities { set; }
    bool ShowTotalPrices { set; }
    /// <summary>
    /// The ordered and actual totals arrive as display strings rather than as numbers.
    /// </summary>
    string OrderedTotalPrice { set; }
    string ActualTotalPrice { set; }
    void DeselectAll();
    bool ItemsSelectable { set; }
    #endregion
}
