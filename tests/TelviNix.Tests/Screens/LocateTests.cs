using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: cylinders found at another branch are located there (their use state unchanged), through the real screens; the sync brings
/// the record to the server, which then keeps them at that branch.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class LocateTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        app.SignOutAsDriver();
        server.Dispose();
    }

    [Fact]
    public void CylindersLocatedAtAnotherBranchAreThereAfterTheSync()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Locate");
        app.Tap("searchable_list_items", 3);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Scan("C3");
        var located = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. Location: North Branch", located);
        var locate = Assert.Single(server.Api.Received<CreateLocateRecordByTId>());
        Assert.Equal((3, LocateUseState.NoChange), (locate.LocationTId, locate.UseState));
        Assert.Equal(["A1", "C3"], locate.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal(3, server.Api.Store.Assets.Single(a => a.TrackNum == "C3").LocationId);
    }
}
