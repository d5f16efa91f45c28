/*
 * Creates IGeolocationService instances; ReloadConfig refreshes the factory's configuration.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IGeolocationServiceFactory
{
    IGeolocationService Create();
    void ReloadConfig();
}
