using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Trip and order picker of a branch transfer.
/// </summary>
public interface IBranchTransferSelectTripOrderAdapter : IBaseSelectTripOrderAdapter<Order>
{
}
