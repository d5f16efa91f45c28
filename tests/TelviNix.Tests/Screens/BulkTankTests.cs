using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Bulk tanks delivered where the device config tracks them (the seed keeps the tracking off): a standard delivery
/// on the trip's first order (ORD500, Acme Welding) takes each tank's volume and sends it as a bulk delivery.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class BulkTankTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Signs in with the tracking on, chooses the truck in the drawer and starts a delivery on its scan screen.</summary>
    private void StartDelivery()
    {
        server.Api.Store.DeviceConfig.IsTrackingBulkTanks = true;
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = PreferredScanMethods.Camera;
        app.Tap("drawer_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        Assert.True(app.TapAction("Deliver"));
    }

    /// <summary>
    /// Ends the scans, delivers them on the trip's first order and syncs; returns the assets of the bulk delivery received
    /// (a delivery that an earlier test left unsynced on the device may reach the server with it).
    /// </summary>
    private List<HandoffTaggedAsset> DeliverOnTheFirstOrder()
    {
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        return DeliverOnTheOrder(1);
    }

    /// <summary>Delivers on the order of that row of the order screen and syncs, as <see cref="DeliverOnTheFirstOrder"/>.</summary>
    private List<HandoffTaggedAsset> DeliverOnTheOrder(int row)
    {
        app.Tap("select_order_orders", row);
        // Past the order, the payments, the confirmation and the receipt.
        for (var step = 0; step < 4; step++)
        {
            app.Tap("bottom_action_bar_right");
        }

        app.Tap("home_sync_button");
        app.Wait();
        return Assert.Single(server.Api.Received<Delivery>(), d => d.Assets.Tagged.Any(a => a.IsBulkDelivery)).Assets.Tagged;
    }

    /// <summary>
    /// The seed's tank TK12 at Acme Welding asks the volume delivered: an end reading above its capacity (3000 L) is
    /// refused, 500 to 2500 L taken. The record carries a bulk delivery of 2000 L with the tank's serial and the bulk
    /// fill product of its asset type (TANK-LOX), and the tank stays with the customer.
    /// </summary>
    [Fact]
    public void ATankDeliveredTakesTheVolumeWithinItsCapacityAndItsBulkFillProduct()
    {
        StartDelivery();
        app.Scan("TK12");
        app.Tap("bulk_delivery_switch");
        app.Type("measurement_value", "500");
        app.Type("bulk_delivery_end_volume", "3500");
        Assert.Contains($"[bulk_delivery_warning] {string.Format(LocalizableStrings.EndVolumeCannotExceedMaxCapacityX0, "3000 L")}", app.Screen);
        Assert.Contains("menu: [Done (disabled)]", app.Screen);
        app.Type("bulk_delivery_end_volume", "2500");
        app.Menu("Done");

        var tank = Assert.Single(DeliverOnTheFirstOrder());
        Assert.Equal(("TK12", "BT12", true, 2000m, 1, "TANK-LOX"),
            (tank.Tag.Value, tank.SerialNumber, tank.IsBulkDelivery, tank.Volume, tank.VolumeUnitOfMeasureId, tank.BulkTankProductCode.MId));
        Assert.Equal(40, server.Api.Store.Assets.Single(a => a.TrackNum == "TK12").HolderId);
    }

    /// <summary>
    /// Two tanks added on the device and pushed stand in its new tanks table, without an asset id, until the next sync:
    /// delivered together, both are entered with their volumes.
    /// </summary>
    [Fact]
    public void TwoTanksAddedOnTheDeviceAreDeliveredTogether()
    {
        StartDelivery();
        var tank3000 = IoC.Resolve<ProductCodeRepository>().Get(9);
        foreach (var tag in new[] { "TK7", "TK8" })
        {
            IoC.Resolve<NewBulkTanksRepository>().Insert(new BulkTank { TrackNum = tag, CrossRef = "B" + tag, HolderStr = "C40", MaxCapacity = 3000, ProductCode = tank3000 });
        }

        foreach (var (tag, volume) in new[] { ("TK7", "100"), ("TK8", "200") })
        {
            app.Scan(tag);
            app.Type("measurement_value", volume);
            app.Menu("Done");
        }

        Assert.Equal(["TK7 100", "TK8 200"], DeliverOnTheFirstOrder().Select(t => $"{t.Tag.Value} {t.Volume:0}"));
    }

    /// <summary>
    /// A tank of Bay Hospital (C41) entered before any order is chosen: picking ORD500 (Acme Welding) asks to change the
    /// customer; Cancel leaves no order chosen and the tank entered, and Bay Hospital's ORD501 then takes the delivery.
    /// </summary>
    [Fact]
    public void CancellingTheCustomerChangeKeepsTheTankForAnOrderOfItsCustomer()
    {
        StartDelivery();
        IoC.Resolve<NewBulkTanksRepository>().Insert(new BulkTank { TrackNum = "TK13", CrossRef = "BT13", HolderStr = "C41", MaxCapacity = 3000, ProductCode = IoC.Resolve<ProductCodeRepository>().Get(9) });
        app.Scan("TK13");
        app.Type("measurement_value", "100");
        app.Menu("Done");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Tap("select_order_orders", 1);
        app.Dialog(LocalizableStrings.ButtonCancel);
        Assert.Contains("1. ORD500 Acme Welding\n", app.Screen);

        Assert.Equal(["TK13 100"], DeliverOnTheOrder(2).Select(t => $"{t.Tag.Value} {t.Volume:0}"));
    }
}
