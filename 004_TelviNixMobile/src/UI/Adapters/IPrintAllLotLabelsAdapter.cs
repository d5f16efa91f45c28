/*
 * Lot label printing view that needs network access. It shows lot details, a flag for whether
 * printing is enabled, and a print callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IPrintAllLotLabelsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    LotLabelFillRecordDetails? LotDetails { set; }
    bool CanPrint { set; }
    Func<Task>? PrintLotLabels { set; }
}
