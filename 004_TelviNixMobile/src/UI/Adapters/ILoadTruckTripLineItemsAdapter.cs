/*
 * Trip line items view that needs network access. Logic sets the trip, the truck and the items,
 * and switches the view between summary and detail display.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ILoadTruckTripLineItemsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    string? TripNumber { set; }
    string? TruckName { set; }
    ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
    List<LoadTruckItem>? AllItems { set; }
    void ShowSummary();
    void ShowDetails();
    Action? SwitchSummaryDetailsClicked { set; }
}
