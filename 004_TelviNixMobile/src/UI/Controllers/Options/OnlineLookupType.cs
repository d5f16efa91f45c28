/*
 * Online trip queries: for reserve actions, truck unloads, or the default location, optionally
 * with load truck info.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum OnlineLookupType
    {
        GetTripsForReserveAction,
        GetTripsForUnloadTripTruck,
        GetTripsForDefaultLocation,
        GetTripsForDefaultLocationWithLoadTruckInfo
    }
}
