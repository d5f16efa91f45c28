/*
 * Fill record identification view that needs network access. Logic pushes instructions and the
 * record details into the view and supplies a scan callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IIdentifyFillRecordAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    string? Instructions { set; }
    LotLabelFillRecordDetails? FillRecord { set; }
    Func<Task>? Scan { set; }
}
