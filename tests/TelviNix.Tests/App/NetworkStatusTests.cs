using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Tests.Support;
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
        var status = new AndroidNetworkStatusProvider(new HostNetwork { IsOnline = deviceOnline });

        for (var i = 0; i < toggles; i++)
        {
            status.ToggleOfflineSimulation();
        }

        Assert.Equal((online, !online), (status.IsOnline, status.IsOffline));
    }
}
