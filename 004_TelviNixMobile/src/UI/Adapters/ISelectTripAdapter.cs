/*
 * Trip selection screen that needs connectivity, built on a trip search list.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectTripAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    ISearchableListComponentAdapter TripSearch { get; }
}
