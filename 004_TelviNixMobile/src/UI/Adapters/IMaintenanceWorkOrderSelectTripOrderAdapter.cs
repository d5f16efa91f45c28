/*
 * Trip order selection for maintenance orders, which adds a callback for entering an order
 * manually.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceWorkOrderSelectTripOrderAdapter : IBaseSelectTripOrderAdapter<MaintenanceOrder>
{
    Func<Task>? ManuallyEnterOrder { set; }
}
