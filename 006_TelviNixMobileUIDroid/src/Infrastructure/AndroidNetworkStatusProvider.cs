/*
 * Combines the real network state with a simulated-offline switch that can be toggled. While
 * simulation is on, IsOffline is true and IsOnline is false whatever the monitor reports;
 * otherwise both defer to the injected monitor.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidNetworkStatusProvider : INetworkStatusProvider
    {
        private readonly INetworkStatusMonitor networkStatusMonitor;
        private bool simulateOffline;

        public AndroidNetworkStatusProvider(INetworkStatusMonitor networkStatusMonitor)
        {
            this.networkStatusMonitor = networkStatusMonitor;
        }

        public bool IsOffline => simulateOffline || networkStatusMonitor.IsOffline;

        public bool IsOnline => !simulateOffline && networkStatusMonitor.IsOnline;

        public void ToggleOfflineSimulation()
        {
            simulateOffline = !simulateOffline;
        }
    }
}
