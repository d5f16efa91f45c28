/*
 * Delivery selection screen with instructions and a warning. It is given an async per-delivery
 * validator that returns a bool and a flag that toggles multi-select; SelectedDeliveries reads the
 * current picks.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectDeliveriesAdapter : IActionAdapter
{
    string WarningMessage { set; }
    MessageWithDetails Instructions { set; }
    List<IDeliverySummary> EligibleDeliveries { set; }
    List<IDeliverySummary> SelectedDeliveries { get; }
    Func<IDeliverySummary, Task<bool>> ValidateAndHandleDeliverySelection { set; }
    bool AllowMultipleDeliverySelections { set; }
}
