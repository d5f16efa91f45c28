using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: a pallet is sorted for delivery (or an interbranch transfer), from the home screen through the real screens: the pallet's barcode, then
/// the cylinders put in it, each one sent to the server as it is scanned (a barcode the server doesn't know stays
/// out), and the pallet closed on the server when saved; sorted for filling with its next lot, materials and work
/// order priorities; for maintenance, each cylinder sent to maintenance with its reason; and sorted for a simple delivery, its earlier contents removed, as one record.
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

    [Theory]
    [InlineData("Sort Container For Delivery", 88)]
    [InlineData("Sort Container For Interbranch Transfer", 10043)]
    public void TheCylindersSortedIntoAPalletAreInItOnTheServerAndThePalletIsClosed(string action, int actionId)
    {
        app.SignIn(server);
        Assert.True(app.TapAction(action));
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
        Assert.Equal((actionId, "P9"), (closed.ActionTId, closed.ContainerTag));
    }

    [Fact]
    public void EachCylinderSortedIntoAPalletForMaintenanceIsSentToMaintenanceWithItsReason()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Sort Container For Maintenance"));
        app.Tap("enter_container_scan");
        app.Scan("P9");
        app.Tap("bottom_action_bar_right");
        foreach (var (tag, reason) in new[] { ("A1", "Dented"), ("C3", "Leaks") })
        {
            app.Tap("enter_assets_scan");
            app.Scan(tag);
            Assert.True(app.Type("text_box_value", reason), app.Screen);
            app.Tap("bottom_action_bar_right");
        }

        Assert.Contains("[enter_assets_count] 3", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        var sent = server.Api.Received<CreateSendMultipleAssetsToMaintenanceRecord>().ToList();
        Assert.Equal(["A1", "C3"], sent.Select(r => Assert.Single(r.Assets.Tagged).Tag.Value));
        Assert.Equal(["Dented", "Leaks"], sent.Select(r => Assert.Single(r.DynamicFormEntries).Value.Text));
        var held = server.Api.Store.ContainerAssets.Where(r => r.ContainerId == 900 && !r.IsRemoved).Select(r => r.AssetId);
        Assert.Equal([11, 13, 20], held.Order());
        var closed = Assert.Single(server.Api.Received<CloseContainerRequest>());
        Assert.Equal((31, "P9"), (closed.ActionTId, closed.ContainerTag));
    }

    [Fact]
    public void APalletSortedForFillingIsClosedWithItsNextLotAndMaterials()
    {
        (server.Api.Store.DeviceConfig.LotCollectedDuringSort, server.Api.Store.DeviceConfig.UseWorkOrders) = (true, true);
        app.SignIn(server);
        Assert.True(app.TapAction("Sort Container For Filling"));
        app.Type("sort_lot_number", "L3003");
        app.Tap("bottom_action_bar_right");
        app.Tap("enter_container_scan");
        app.Scan("P9");
        app.Tap("bottom_action_bar_right");
        app.Tap("enter_assets_scan");
        app.Scan("A1");
        app.Tap("scan_done");
        app.Tap("bottom_action_bar_right");
        app.Tap("record_materials_add");
        app.Type("material_details_lot_number", "LS7");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("1. FWO800 | OX20", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        var closed = Assert.Single(server.Api.Received<CloseContainerRequest>());
        Assert.Equal((1, "LS7"), (Assert.Single(closed.Materials).MaterialCodeId, closed.Materials[0].LotNumber));
        Assert.Equal((1148, "L3003"), (closed.CustomAssetInfoForContainedAssets[0].TId, closed.CustomAssetInfoForContainedAssets[0].Value));
    }

    [Fact]
    public void APalletSortedForASimpleDeliveryHoldsOnlyTheCylindersScannedAfterItsContentsWereRemoved()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Simple Sort Container For Delivery"));
        app.Tap("enter_container_scan");
        app.Scan("P9");
        Assert.True(app.Dialog(LocalizableStrings.RemoveItems));
        app.Tap("bottom_action_bar_right");
        app.Tap("enter_assets_scan");
        app.Scan("A1");
        app.Scan("C3");
        app.Tap("scan_done");
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        Assert.Single(server.Api.Received<SortContainerRecordSaveRequest>());
        var held = server.Api.Store.ContainerAssets.Where(r => r.ContainerId == 900 && !r.IsRemoved).Select(r => r.AssetId);
        Assert.Equal([11, 13], held.Order());
    }
}
