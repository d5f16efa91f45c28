using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services;

/// <summary>
/// This service applies the current geolocation to the passed in Locatable object.
/// </summary>
public class GeolocationApplicator : IGeolocationApplicator
{
    private IGeolocationService? geolocationService;

    /// <summary>
    /// A record that already has a position keeps it; only a null position is filled from the last
    /// known one.
    /// </summary>
    public void Apply(ILocatable locatable)
    {
        // The source is resolved on every call, so the current action's source is always used.
        this.geolocationService = GetGeolocationService();

        // Dont overwrite if we already have a Geolocation from onDemand GPS
        locatable.Geolocation ??= geolocationService.GetLast ();
    }

    /// <summary>
    /// This needs to stay loose coupled from DI (AppData is a static call), because it may have been
    /// created before CurrentAction was initialized and/or on a background process. We will want a new
    /// IGeolocationService when a new action occurs.
    /// </summary>
    private static IGeolocationService GetGeolocationService()
        => AppData.CurrentAction?.GeolocationService ?? new NoOpGeolocationService();
}
