namespace TelviNix.Mobile.Models;

/// <summary>
/// Enumerates supported methods of loading orders onto a truck.
/// </summary>
public enum TruckLoadTypes
{
    /// <summary>
    /// Issue Orders while offline.
    /// </summary>
    Offline = 0,

    /// <summary>
    /// Issue orders live.
    /// </summary>
    Online = 1,

    /// <summary>
    /// Issue orders live with a trip number selected.
    /// </summary>
    OnlineWithTripNumber = 2
}
