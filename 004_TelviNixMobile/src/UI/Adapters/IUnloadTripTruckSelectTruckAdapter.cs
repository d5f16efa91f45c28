/*
 * Truck and trip selection screen for unloading: two search components, a scan callback, and a
 * network connectivity requirement.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IUnloadTripTruckSelectTruckAdapter : IActionAdapter, IRequireNetworkConnectivity
    {
        ISearchableRowComponentAdapter TruckSearch { get; }
        ISearchableListComponentAdapter TripSearch { get; }
        Func<Task> Scan { set; }
    }
}
