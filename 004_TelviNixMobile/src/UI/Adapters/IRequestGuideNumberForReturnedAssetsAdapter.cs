/*
 * Guide number request view that needs network access, with instructions, an enable flag and a
 * request callback.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IRequestGuideNumberForReturnedAssetsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    string? Instructions { set; }
    Func<Task>? RequestGuideNumber { set; }
    bool CanRequestGuideNumber { set; }
}
