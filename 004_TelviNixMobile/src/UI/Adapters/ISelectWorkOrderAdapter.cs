/*
 * Work order selection screen. Work orders go in, SelectedWorkOrders can be read or replaced, and
 * IsInvalidSelection is an async bool check for each work order; it also has scan and cancel
 * callbacks.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectWorkOrderAdapter : IActionAdapter
{
    string AssetFamilyName { set; }
    List<WorkOrderInfo> WorkOrders { set; }
    List<WorkOrderInfo> SelectedWorkOrders { get; set; }
    Action OnSelectionChanged { set; }
    Func<WorkOrderInfo, Task<bool>> IsInvalidSelection { set; }
    Action CancelSelect { set; }
    Func<Task> Scan { set; }
    string? WarningMessage { set; }
    bool ShowWorkOrderHeader { set; }
}
