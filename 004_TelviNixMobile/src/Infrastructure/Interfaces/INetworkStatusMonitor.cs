/*
 * Online and offline state, plus monitoring that can be started and stopped and that takes a
 * callback for network status changes.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface INetworkStatusMonitor
{
    bool IsOffline { get; }
    bool IsOnline { get; }
    void StartMonitoringNetwork(Action onNetworkStatusChange);
    void StopMonitoringNetwork();
}
