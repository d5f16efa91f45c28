using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// The branch loads a transfer order for another branch: a cylinder that the server refuses to add to the order's
/// load (the job's test through the screens is Screens/BranchTransferTests).
/// </summary>
[Collection(AppHostCollection.Name)]
public class BranchTransferTests
{
    private readonly AppHost app;

    public BranchTransferTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
    }

    /// <summary>The server keeps the load: two OX20 ordered, A1 loaded once the scan was accepted.</summary>
    private LoopbackHttps Server(int addStatus, string addAnswer)
    {
        var loaded = false;
        var server = new LoopbackHttps(r =>
        {
            if (r.Method == "POST")
            {
                loaded = addStatus == 200;
                return (addStatus, addAnswer);
            }

            return (200, $$"""{"orderedAssets":[{"productCodeTId":3,"productCodeName":"OX20","shipQuantity":2}],"assets":[{{(loaded ? """{"tag":"A1","productCodeTId":3,"productCodeName":"OX20"}""" : "")}}]}""");
        });
        app.Preferences.Hostname = server.Hostname;
        return server;
    }

    private async Task<HostDouble<IBranchTransferEnterAssetsAdapter>> OpenLoad()
    {
        var action = app.Start<BranchTransferSendAction>(60, ActionSubType.NotApplicable, MobileViews.EnterAssets);
        action.Order = new Order { Id = 5, OrderNumber = "BT1", IsBranchTransfer = true };
        var screen = HostDouble<IBranchTransferEnterAssetsAdapter>.Create().With("Action", action);
        _ = new BranchTransferSendEnterAssetsController(screen.Instance);
        await screen.Run("InitializeAsync");
        return screen;
    }

    private static LoadLineItem Line(HostDouble<IBranchTransferEnterAssetsAdapter> screen) =>
        Assert.Single(screen.Component<ILoadItemsGridComponentAdapter>("LoadItemsGridComponent").Get<IEnumerable<LoadLineItem>>("LineItems"));

    [Fact]
    public async Task ACylinderTheServerRefusesIsNotLoadedAndTheServersReasonIsShown()
    {
        using var server = Server(400, """{"responseStatus":{"errorCode":"Closed","message":"Order BT1 is closed"}}""");
        var screen = await OpenLoad();

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        Assert.Equal(["Order BT1 is closed"], screen.Messages);
        Assert.Equal(0m, Line(screen).ActualQuantity);
        Assert.False(screen.Get<bool>("CanContinue"));
    }
}
