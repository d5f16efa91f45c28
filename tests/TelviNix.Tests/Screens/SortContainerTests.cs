using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: a pallet is sorted for delivery, from the home screen through the real screens: the pallet's barcode, then
/// the cylinders put in it, each one sent to the server as it is scanned (a barcode the server doesn't know stays
/// out), and the pallet closed on the server when saved.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class SortContainerTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void TheCylindersSortedIntoAPalletAreInItOnTheServerAndThePalletIsClosed()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Sort Container For Delivery"));
        app.Tap("enter_container_scan");
        app.Scan("P9");
        Assert.Contains("[enter_container_tag] P9", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("enter_assets_scan");
        app.Scan("A1");
        app.Scan("ZZ9");
        app.Scan("C3");
        app.Tap("scan_done");
        Assert.Contains("[enter_assets_count] 3", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        var held = server.Api.Store.ContainerAssets.Where(r => r.ContainerId == 900 && !r.IsRemoved).Select(r => r.AssetId);
        Assert.Equal([11, 13, 20], held.Order());
        var closed = Assert.Single(server.Api.Received<CloseContainerRequest>());
        Assert.Equal((88, "P9"), (closed.ActionTId, closed.ContainerTag));
    }
}
