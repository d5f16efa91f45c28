using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using Xunit;

namespace TelviNix.Tests.App;

public class NetworkStatusTests
{
    /// <summary>
    /// The debug menu's simulated offline mode wins over the device's connection while it is on;
    /// toggling it again gives the device's state back.
    /// </summary>
    [Theory]
    [InlineData(true, 0, true)]
    [InlineData(true, 1, false)]
    [InlineData(true, 2, true)]
    [InlineData(false, 0, false)]
    [InlineData(false, 1, false)]
    public void SimulatedOfflineOverridesTheDevicesConnection(bool deviceOnline, int toggles, bool online)
    {
        var status = new AndroidNetworkStatusProvider(new DeviceNetwork(deviceOnline));

        for (var i = 0; i < toggles; i++)
        {
            status.ToggleOfflineSimulation();
        }

        Assert.Equal((online, !online), (status.IsOnline, status.IsOffline));
    }

    /// <summary>
    /// The device's connection as the system reports it.
    /// </summary>
    private sealed class DeviceNetwork(bool online) : INetworkStatusMonitor
    {
        public bool IsOnline => online;

        public bool IsOffline => !online;

        public void StartMonitoringNetwork(Action onNetworkStatusChange) => throw new NotSupportedException();

        public void StopMonitoringNetwork() => throw new NotSupportedException();
    }
}
