using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs around a customer's orders, from the home screen through the real screens to what the server keeps:
/// cylinders taken back from a customer, cylinders reserved for an order of a trip (Save and next starts the next
/// reservation, where the order holds them before a sync), orders created for a customer and for another branch.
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

    /// <summary>After the sync, the paperless delivery of ORD500 lists them as its reserved assets.</summary>
    [Fact]
    public void CylindersReservedForTheOrderOfATripShowOnItsNextReservationAndReachTheServer()
    {
        server.Api.Store.DeviceConfig.IsPaperlessDeliveryFeatureEnabled = true;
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
        Assert.True(app.Menu("Save and next"));
        app.Tap("reserve_orders", 1);
        app.Tap("bottom_action_bar_right");
        Assert.Matches(@"\[enter_assets_list\]\s+1\. A1 .*\s+2\. J10 ", app.Screen);
        app.Back();
        app.Back();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateReserveRecord>());
        Assert.Equal(("ORD500", "A1 J10"), (record.OrderNumber, string.Join(" ", record.Assets.Tagged.Select(a => a.Tag.Value))));
        Assert.Equal("ORD500", server.Api.Store.AssetDetails.Single(d => d.AssetId == 20).ReservedForOrderNumber);
        app.Menu("User settings");
        app.Tap("user_settings_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        Assert.True(app.TapAction("Deliver"));
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("scan_done");
        app.Menu("Reserved assets");
        Assert.Contains("2. A1 | OX20\n    3. J10 | OX20", app.Screen);
        app.Menu("Done");
        app.Back();
        app.Back();
    }

    /// <summary>
    /// A delivery order goes to a customer with its items: cylinders shipped by the camera scan (the unknown ZZ9 refused)
    /// and keyed in, one taken back, regulators added by product; Save waits for the purchase order number that the seed
    /// requires. A branch transfer order goes to another branch with the cylinder the device's scanner reads on its items.
    /// </summary>
    [Fact]
    public void OrdersAreCreatedForACustomerAndForAnotherBranch()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Create Order"));
        app.Tap("select_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("create_order_items_scan");
        app.Scan("A1");
        app.Scan("ZZ9");
        Assert.Contains("[create_order_scan_error] " + LocalizableStrings.AssetLookupAssetNotFoundMessage, app.Screen);
        app.Tap("create_order_scan_return");
        app.Scan("B2");
        app.Menu("Done");
        app.Tap("create_order_items_key_in");
        app.Type("create_order_manual_identifier", "J10");
        app.Tap("create_order_manual_ship");
        app.Menu("Done");
        app.Tap("create_order_items_add_product");
        app.Type("searchable_list_search", "REG");
        app.Wait();
        app.Tap("searchable_list_items", 1);
        app.Menu("Next");
        app.Type("quantity_value", "2");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Tap("create_order_details_destination");
        app.Tap("searchable_list_items", 1);
        app.Type("create_order_details_notes", "Back door");
        Assert.Contains("[bottom_action_bar_right] Save (disabled)", app.Screen);
        app.Type("create_order_details_purchase_order", "PO-1234");
        app.Tap("bottom_action_bar_right");
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = PreferredScanMethods.Hardware;
        Assert.True(app.TapAction("Create Order"));
        app.Tap("select_list_items", 2);
        app.Tap("bottom_action_bar_right");
        app.Scan("C3");
        app.Tap("bottom_action_bar_right");
        app.Tap("create_order_details_destination");
        app.Tap("searchable_list_items", 1);
        Assert.Contains("[create_order_details_warning] " + LocalizableStrings.InvalidLocationErrorMessage, app.Screen);
        app.Tap("create_order_details_destination");
        app.Type("searchable_list_search", "North");
        app.Wait();
        app.Type("create_order_details_purchase_order", "PO-7");
        app.Tap("bottom_action_bar_right");
        Sync();

        var orders = server.Api.Received<NewPendingOrder>();
        var delivery = orders.Single(o => o.OrderType == PendingOrderType.Delivery);
        Assert.Equal((40, "PO-1234", "Back door"), (delivery.Customer.TId, delivery.PurchaseOrderNumber, delivery.OrderCommentsForDriver));
        Assert.Equal([(3, 2, 1)], delivery.LineItems.Select(l => (l.ProductCode.TId, l.QuantityToDeliver, l.QuantityToReturn)));
        Assert.Equal([(20, 2m)], delivery.HardGoods.Select(h => (h.ProductCode.TId, h.QuantityToDeliver)));
        var transfer = orders.Single(o => o.OrderType == PendingOrderType.Pickup);
        Assert.Equal((3, null), (transfer.DestinationLocation.TId, transfer.Customer));
        Assert.Equal([(5, 1, 0)], transfer.LineItems.Select(l => (l.ProductCode.TId, l.QuantityToDeliver, l.QuantityToReturn)));
    }

    /// <summary>
    /// Return all takes back what the customer holds (Acme's B2), and the order goes to that customer: a branch is no
    /// customer, and another customer is taken only once the returns are removed, which leaves nothing to order.
    /// </summary>
    [Fact]
    public void ReturnAllTakesBackWhatTheCustomerHoldsForThatCustomerOnly()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Create Order"));
        app.Tap("select_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("create_order_items_return_all");
        app.Tap("searchable_list_items", 1);
        Assert.Contains("1. OX20 | 0 | 1", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("create_order_details_destination");
        app.Type("searchable_list_search", "North");
        app.Wait();
        Assert.Contains("[create_order_details_warning] " + LocalizableStrings.InvalidCustomerErrorMessage, app.Screen);
        app.Tap("create_order_details_destination");
        app.Tap("searchable_list_items", 2);
        Assert.True(app.Dialog(LocalizableStrings.No));
        Assert.Contains("[searchable_row_value] Acme Welding", app.Screen);
        app.Tap("create_order_details_destination");
        app.Tap("searchable_list_items", 2);
        Assert.True(app.Dialog(LocalizableStrings.Yes));
        app.Type("create_order_details_purchase_order", "PO-9");
        Assert.Contains("[searchable_row_value] Bay Hospital", app.Screen);
        Assert.Contains("[bottom_action_bar_right] Save (disabled)", app.Screen);
        app.Tap("bottom_action_bar_left");
        Assert.Contains("[create_order_items_list] (no rows)", app.Screen);
        app.Tap("bottom_action_bar_left");
        app.Tap("bottom_action_bar_left");
    }
}
