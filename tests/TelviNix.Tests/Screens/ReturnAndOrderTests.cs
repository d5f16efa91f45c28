using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs around a customer's orders, from the home screen through the real screens to what the server keeps:
/// cylinders taken back from a customer, cylinders reserved for an order of a trip, orders created for a
/// customer and for another branch.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class ReturnAndOrderTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    private void Sync()
    {
        app.Tap("home_sync_button");
        app.Wait();
    }

    [Fact]
    public void ACylinderTakenBackFromTheCustomerIsAtTheBranchAgain()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Return Assets"));
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("B2");
        app.Tap("scan_done");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Sync();

        var returned = Assert.Single(Assert.Single(server.Api.Received<Delivery>()).Assets.Tagged);
        Assert.Equal(("B2", "Returned"), (returned.Tag.Value, returned.Direction.ToString()));
        var asset = server.Api.Store.Assets.Single(a => a.TrackNum == "B2");
        Assert.Equal((0, 1), (asset.HolderId, asset.LocationId));
    }

    [Fact]
    public void TheCylindersOfTheOrdersProductAreReservedForTheOrderOfATrip()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Reserve Assets"));
        app.Tap("reserve_trip");
        app.Tap("searchable_list_items", 2);
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        app.Tap("reserve_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Scan("C3");
        Assert.True(app.Dialog("Ok"));
        app.Scan("J10");
        app.Tap("scan_done");
        app.Tap("bottom_action_bar_right");
        Sync();

        var record = Assert.Single(server.Api.Received<CreateReserveRecord>());
        Assert.Equal(("ORD500", "A1 J10"), (record.OrderNumber, string.Join(" ", record.Assets.Tagged.Select(a => a.Tag.Value))));
        Assert.Equal("ORD500", server.Api.Store.AssetDetails.Single(d => d.AssetId == 20).ReservedForOrderNumber);
    }

    /// <summary>
    /// A delivery order goes to a customer, a branch transfer order to another branch: one list offers the branch
    /// locations, then the customers.
    /// </summary>
    [Fact]
    public void OrdersAreCreatedForACustomerAndForAnotherBranch()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Create Order"));
        app.Tap("select_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 3);
        app.Tap("bottom_action_bar_right");
        Assert.True(app.TapAction("Create Order"));
        app.Tap("select_list_items", 2);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 2);
        app.Tap("bottom_action_bar_right");
        Sync();

        var orders = server.Api.Received<NewPendingOrder>();
        Assert.Equal(40, orders.Single(o => o.OrderType == PendingOrderType.Delivery).Customer.TId);
        var transfer = orders.Single(o => o.OrderType == PendingOrderType.Pickup);
        Assert.Equal((3, null), (transfer.DestinationLocation.TId, transfer.Customer));
    }
}
