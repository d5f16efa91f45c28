/*
 * Lot identification view that needs network access. It shows instructions and a lot number,
 * offers scanning, and takes a ramp-lot flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IIdentifyLotAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    string? Instructions { set; }
    string? LotNumber { set; }
    Func<Task>? Scan { set; }
    bool IsRampLot { set; }
}
