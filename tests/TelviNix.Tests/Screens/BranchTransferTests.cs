using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: the branch sends the transfer order of a trip to another branch, each cylinder loaded on the server's order
/// as it is scanned; the lines that don't match the order get a reason before the transfer is saved, and the sync
/// brings the record to the server. The branch receives a transfer sent to it, which brings its cylinders there.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class BranchTransferTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        app.SignOutAsDriver();
        server.Dispose();
    }

    [Fact]
    public void ATransferSentShortOfItsOrderIsSavedWithTheReasonOfEachLineThatDoesNotMatch()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Branch Transfer Send");
        var orders = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Scan("C3");
        app.Scan("A1");
        app.Tap("bottom_action_bar_right");
        var notMatching = app.Screen;
        app.Tap("load_items_list", 1);
        app.Tap("reason_code_list", 2);
        app.Tap("load_items_list", 2);
        app.Tap("reason_code_list", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. BT700 North Branch (checked)", orders);
        Assert.Contains("1. AR50 | 2 | 1", notMatching);
        Assert.Contains("2. OX20 | 0 | 1", notMatching);
        var send = Assert.Single(server.Api.Received<CreateBranchTransferSendRecord>());
        Assert.Equal("BT700", send.OrderNumber);
        Assert.Equal([(1, 5), (2, 3)], send.DifferenceReasonCodes.Select(r => (r.ReasonCodeTId, r.ProductCodeTId)));
    }

    [Fact]
    public void ATransferReceivedBringsItsCylindersToTheBranch()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Branch Transfer Receive");
        var orders = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. BT701 North Branch (checked)", orders);
        Assert.Equal("BT701", Assert.Single(server.Api.Received<CreateBranchTransferReceiveRecord>()).OrderNumber);
        Assert.Equal(1, server.Api.Store.Assets.Single(a => a.TrackNum == "E5").LocationId);
    }
}
