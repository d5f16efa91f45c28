using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of bundles and packs, from the home screen through the real screens to what the server keeps once
/// the record is synced.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class BundleTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void AnUnmadePackNoLongerHoldsItsAssetsOnTheServer()
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.TapAction("Unmake Pack"));
        app.Scan("A1");
        Assert.Contains("toast: " + LocalizableStrings.AssetLookupAssetNotFoundMessage, app.Screen);
        app.Scan("P9");
        app.Tap("scan_done");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(20, Assert.Single(record.SubActions).TId);
        Assert.Equal(["P9", "J10"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.DoesNotContain(server.Api.Store.ContainerAssets, r => r.AssetId == 20 && !r.IsRemoved);
    }
}
