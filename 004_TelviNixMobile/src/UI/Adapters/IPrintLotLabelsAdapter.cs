/*
 * Lot label printing view that needs network access. Logic supplies the printable labels and
 * flags. The view reports quantity changes, select-all, reprint and print through callbacks.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IPrintLotLabelsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    List<PrintableLabelQuantity>? PrintableLabels { set; }
    bool CanPrint { set; }
    string? MiddleColumnHeader { set; }
    Func<Task>? PrintLotLabels { set; }
    Action<PrintableLabelQuantity>? QuantityUpdated { set; }
    Action? SelectAllLotLabels { set; }
    /// <summary>
    /// Tells the view whether quantities above a label's maximum are accepted.
    /// </summary>
    bool AllowMoreThanMax { set; }
    Func<PrintableLabelQuantity, Task>? OnReprintSelected { set; }
}
