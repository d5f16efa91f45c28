/*
 * Applies geolocation data to any object that implements ILocatable.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services;

public interface IGeolocationApplicator
{
    void Apply(ILocatable locatable);
}
