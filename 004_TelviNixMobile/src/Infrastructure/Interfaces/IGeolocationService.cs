/*
 * Location tracking that can be started, stopped, paused and resumed, with a callback for the
 * first update and access to the last Geolocation.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IGeolocationService
{
    Task StartAsync();
    Task StopAsync();
    Task PauseAsync();
    Task ResumeAsync();
    void AddOnFirstUpdateAction(Action<Geolocation> onUpdateAction);
    Geolocation GetLast();
}
