using Microsoft.Maui.Devices.Sensors;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using TelviNix.Tests.Support;
using Xunit;
using Geolocation = TelviNix.Mobile.Models.Geolocation;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Recording where the user was during an action (GeolocationSelector, GeolocationService,
/// GeolocationServiceFactory).
/// </summary>
[Collection(AppHostCollection.Name)]
public class GeolocationTests(AppHost host)
{
    private static readonly DateTime Now = new(2024, 3, 5, 12, 0, 0);

    private static Geolocation Fix(int secondsFromNow, float? accuracy) =>
        new() { Latitude = 1, Longitude = 2, Accuracy = accuracy, MeasurementDate = Now.AddSeconds(secondsFromNow) };

    [Theory]
    [InlineData(40, 50f, true)]   // much newer: taken whatever its accuracy
    [InlineData(10, 50f, false)]  // a little newer but less accurate
    [InlineData(10, 10f, true)]   // a little newer and as accurate
    [InlineData(-10, 5f, true)]   // a little older but more accurate
    [InlineData(-40, 1f, false)]  // much older
    [InlineData(10, null, false)] // no accuracy against a fix with one
    public void The_better_of_two_fixes_is_kept(int updatedSecondsFromNow, float? updatedAccuracy, bool updatedWins)
    {
        var current = Fix(0, 10f);
        var updated = Fix(updatedSecondsFromNow, updatedAccuracy);

        Assert.Same(updatedWins ? updated : current, new GeolocationSelector().Best(current, updated));
    }

    [Fact]
    public void Any_fix_replaces_a_missing_one_and_a_missing_update_keeps_the_current()
    {
        var selector = new GeolocationSelector();
        var fix = Fix(0, 10f);

        Assert.Same(fix, selector.Best(Geolocation.NotSet, fix));
        Assert.Same(fix, selector.Best(null, fix));
        Assert.Same(fix, selector.Best(fix, Geolocation.NotSet));
        Assert.True(selector.Best(null, null).IsNotSet());
    }

    [Fact]
    public void The_service_keeps_the_best_fix_the_device_reports_and_tells_waiting_steps_of_the_first()
    {
        host.Reset();
        var sensor = new DeviceSensor();
        var service = new GeolocationService(IoC.Resolve<IGeolocationSelector>(), sensor);
        var firstFixes = new List<Geolocation>();
        service.AddOnFirstUpdateAction(firstFixes.Add);

        sensor.Report(0, 30);
        sensor.Report(5, 8);
        sensor.Report(6, 20);

        Assert.Equal(8f, service.GetLast().Accuracy);
        Assert.Equal(30f, Assert.Single(firstFixes).Accuracy);
    }

    [Theory]
    [InlineData(false, typeof(NoOpGeolocationService))]
    [InlineData(true, typeof(GeolocationService))]
    public void Locations_are_recorded_only_when_the_device_config_asks_for_them(bool enabled, Type expected)
    {
        host.Reset(new DeviceConfig { EnableGeolocationOnMobileActions = enabled });

        Assert.IsType(expected, IoC.Resolve<IGeolocationServiceFactory>().Create());
    }

    /// <summary>The device's location sensor, reporting the fixes a test gives it.</summary>
    private sealed class DeviceSensor : IGeolocation
    {
        public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;

        public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }

        public bool IsListeningForeground => true;

        public bool IsEnabled => true;

        public void Report(int secondsFromNow, double accuracy) =>
            LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(
                new Location(1, 2, new DateTimeOffset(Now.AddSeconds(secondsFromNow))) { Accuracy = accuracy }));

        public Task<Location> GetLastKnownLocationAsync() => Task.FromResult<Location>(null);

        public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult<Location>(null);

        public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(true);

        public void StopListeningForeground()
        {
        }
    }
}
