/*
 * Chooses between the current best geolocation and a newly updated one.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure;

public interface IGeolocationSelector
{
    Geolocation Best(Geolocation currentBest, Geolocation updated);
}
