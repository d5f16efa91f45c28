using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: sorting assets (each one looked up on the server; an unknown tag and a container are not taken) and a
/// simple action that the server configures (Inspect) or a generic one (Leak Test, a cylinder keyed in by its serial number), from the home screen through the camera scan and the
/// entered assets to the record that the server keeps once synced: the assets are then at the working location.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class SortingAndSimpleActionTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Signs in and starts the action, whose first screen is the camera scan.</summary>
    private void Start(string action)
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.TapAction(action));
    }

    /// <summary>Leaves the camera scan for the entered assets, saves there and sends the record with Sync.</summary>
    private void SaveAndSync()
    {
        Assert.True(app.Tap("scan_done"));
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();
    }

    [Fact]
    public void SortedAssetsReachTheServerAtTheWorkingLocationAndAnUnknownTagOrAContainerIsNotTaken()
    {
        server.Api.Store.DeviceConfig.UseWorkOrders = true;
        Start("Sort Assets");
        app.Scan("A1");
        app.Scan("ZZ9");
        Assert.Contains("toast: " + LocalizableStrings.AssetLookupAssetNotFoundMessage, app.Screen);
        app.Scan("P9");
        app.Scan("E5");
        Assert.True(app.Tap("scan_done"));
        Assert.True(app.Tap("bottom_action_bar_right"));
        // With work orders in use, their priorities show before the sort is saved.
        Assert.Contains("1. FWO800 | OX20 | 0 / 5", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        var sorted = Assert.Single(server.Api.Received<CreateSortAssetsRecord>());
        Assert.Equal(["A1", "E5"], sorted.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal(1, server.Api.Store.Assets.Single(a => a.TrackNum == "E5").LocationId);
    }

    [Fact]
    public void AnInspectionReachesTheServerWithItsAssets()
    {
        Start("Inspect");
        app.Scan("A1");
        app.Scan("E5");
        SaveAndSync();

        var record = Assert.Single(server.Api.Received<CreateRecordSync>());
        Assert.Equal((10039, 1), (record.ActionTId, record.LocationTId));
        Assert.Equal(["A1", "E5"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal(1, server.Api.Store.Assets.Single(a => a.TrackNum == "E5").LocationId);
    }

    [Fact]
    public void ALeakTestOfACylinderKeyedInByItsSerialNumberReachesTheServer()
    {
        Start("Leak Test");
        app.Tap("scan_key_in");
        app.Tap("manual_entry_toggle");
        app.Type("manual_entry_value", "S-A1");
        app.Tap("manual_entry_add");
        app.Menu("Done");
        app.Scan("C3");
        SaveAndSync();

        var record = Assert.Single(server.Api.Received<CreateRecordSync>());
        Assert.Equal((50000, 1), (record.ActionTId, record.LocationTId));
        Assert.Equal(["SA1", "S-C3"], record.Assets.Tagged.Select(a => a.SerialNumber));
        Assert.Equal([11, 13], server.Api.Store.History.Where(h => h.ActionId == 50000).Select(h => h.AssetId));
    }
}
