/*
 * Online and offline state, with a switch that toggles simulated offline mode.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface INetworkStatusProvider
{
    bool IsOffline { get; }
    bool IsOnline { get; }
    void ToggleOfflineSimulation();
}
