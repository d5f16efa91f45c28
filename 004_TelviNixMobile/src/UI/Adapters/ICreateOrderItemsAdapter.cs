/*
 * View listing an order's items, with scan, key-in, ship or return mode and a return-all action.
 * The controller sets which columns, headers and hardware views are shown.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICreateOrderItemsAdapter : IActionAdapter
{
    List<OrderItem> OrderItems { set; }
    Func<OrderItem, Task> ViewOrUpdateOrderItem { set; }
    Func<Task> ReturnAllItems { set; }
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    Func<Task> AddOrUpdateOrderItem { set; }
    Action Ship { set; }
    Action Return { set; }
    ShipReturnMode CurrentScanMode { set; }
    bool ShowReturnAllButton { set; }
    bool ShowReturnColumn { set; }
    bool ShowTableHeader { set; }
    bool ShowHardwareScanViews { set; }
    /// <summary>
    /// Declared with new, so it hides an inherited MenuMode member, and calls made through this
    /// interface use this get-and-set version.
    /// </summary>
    new MenuModes MenuMode { get; set; }
}
