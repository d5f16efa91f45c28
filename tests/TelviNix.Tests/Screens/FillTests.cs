using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: the filler fills cylinders (a normal fill, where a cylinder scanned twice counts once, or a rack fill for a rack, an asset family and a work order,
/// with the lot the server makes, a line per work order and per other product code, where one is removed from its line, and with each cylinder's volume where the family is filled by volume), fills a customer's cylinders, sorts cylinders with the next lot and
/// confirms the filled cylinders that a container's capacity leaves out of the sort they are handed to, from the home screen through the real
/// screens to the record that the server keeps once it is synced.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class FillTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        preferences.PreferredScanMethod = "camera";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        server.Dispose();
    }

    /// <summary>Signs in and starts the action, with the device's DataWedge scanner as the way to scan.</summary>
    private void Start(string action)
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        Assert.True(app.TapAction(action));
    }

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    private void SaveAndSync()
    {
        Next();
        app.Tap("home_sync_button");
        app.Wait();
    }

    [Fact]
    public void FilledCylindersReachTheServerEachOnce()
    {
        Start("Fill");
        app.Scan("A1");
        app.Scan("E5");
        app.Scan("A1");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        Next();
        Assert.Contains("1. Summary assets filled | 2", app.Screen);
        SaveAndSync();

        var fill = Assert.Single(server.Api.Received<Fill>());
        Assert.Equal(["11 A1", "15 E5"], fill.Assets.Tagged.Select(a => $"{a.TId} {a.Tag.Value}"));
        Assert.Null(fill.Rack);
    }

    [Fact]
    public void ARackFillTakesTheServersLotForTheRackAssetFamilyAndWorkOrder()
    {
        server.Api.Store.DeviceConfig.FillActionTAMobile7 = TAMobile7FillActions.RackFill;
        server.Api.Store.DeviceConfig.UseWorkOrders = true;
        Start("Fill");
        Assert.Contains("Next (disabled)", app.Screen);
        app.Tap("rack_info_rack");
        app.Tap("rack_info_asset_family");
        Next();
        Assert.Contains("1. FWO800 | OX20 | 0 / 5", app.Screen);
        app.Tap("work_order_list", 1);
        Next();
        app.Scan("A1");
        app.Scan("J10");
        app.Scan("C3");
        Assert.Contains("1. OX20 | FWO800 | 2 of 5 completed\n    2. AR50 | No work order | 1", app.Screen);
        app.Tap("fill_work_order_lines", 1);
        app.Tap("review_work_order_assets_list", 1);
        app.Tap("context_menu_delete");
        app.Dialog("Remove");
        app.Menu("Done");
        Assert.Contains("1. OX20 | FWO800 | 1 of 5 completed\n    2. AR50 | No work order | 1", app.Screen);
        Next();
        Assert.Contains("2. Lot number | L1001-1", app.Screen);
        SaveAndSync();

        var fill = Assert.Single(server.Api.Received<Fill>());
        Assert.Equal((1, 1), (fill.Rack.TId, fill.AssetFamily.TId));
        Assert.Equal(["J10 3 L1001-1", "C3 5 L1001-1"], fill.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.ProductCode.TId} {a.LotNumber}"));
        var workOrder = Assert.Single(fill.WorkOrders);
        Assert.Equal(("FWO800", (int?)3), (workOrder.WorkOrderNumber, workOrder.ProductCodeTId));
    }

    [Fact]
    public void ARackFillOfAFamilyFilledByVolumeTakesEachCylindersVolume()
    {
        server.Api.Store.DeviceConfig.FillActionTAMobile7 = TAMobile7FillActions.RackFill;
        server.Api.Store.CustomInfo.Add(new CustomInfoTable { Id = 900, ItemId = 1, TypeId = 150, Value = "Variable Volume" });
        Start("Fill");
        app.Tap("rack_info_rack");
        app.Tap("rack_info_asset_family");
        Next();
        Next();
        app.Scan("A1");
        Assert.Contains("[collect_measurement_done] Ok (disabled)", app.Screen);
        app.Type("measurement_value", "18.5");
        app.Tap("collect_measurement_done");
        app.Scan("J10");
        app.Type("measurement_value", "19.5");
        app.Tap("collect_measurement_done");
        Next();
        SaveAndSync();

        var fill = Assert.Single(server.Api.Received<Fill>());
        Assert.Equal(["A1 18.5", "J10 19.5"], fill.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Volume?.Value}"));
    }

    [Fact]
    public void CylindersFilledForACustomerReachTheServerShippedToThem()
    {
        Start("Fill For Customer");
        app.Tap("searchable_list_items", 1);
        Next();
        app.Scan("A1");
        app.Scan("E5");
        Next();
        Next();
        SaveAndSync();

        var fill = Assert.Single(server.Api.Received<FillForCustomer>());
        Assert.Equal(40, fill.Customer.TId);
        Assert.Equal(["A1 Delivered", "E5 Delivered"], fill.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Direction}"));
    }

    [Fact]
    public void ASortKeepsTheNextLotAndProductCodeScannedAsOneBarcodeForTheFill()
    {
        server.Api.Store.DeviceConfig.LotCollectedDuringSort = true;
        server.Api.Store.DeviceConfig.LotNumberWithProductCodeFormatForSort = "^(?<lot_number>L\\d+)/(?<product_code>.+)$";
        Start("Sort Assets");
        Assert.Contains("Next (disabled)", app.Screen);
        app.Scan("L2001/XX9");
        Assert.Contains("toast: Product code lot number combination not found", app.Screen);
        app.Scan("L2001/AR50");
        Assert.Contains("[sort_product_code] AR50", app.Screen);
        Next();
        app.Scan("A1");
        app.Scan("E5");
        SaveAndSync();

        var sort = Assert.Single(server.Api.Received<CreateSortAssetsRecord>());
        Assert.Equal(["1148 L2001", "1149 AR50"], sort.CustomProperties.Select(p => $"{p.TId} {p.Value}"));
        Assert.Equal(["A1", "E5"], sort.Assets.Tagged.Select(a => a.Tag.Value));
    }

    [Fact]
    public void CylindersFilledAndSortedIntoAContainerOverItsCapacityAreConfirmedAndLeftOut()
    {
        server.Api.Store.MobileActions.Single(a => a.TId == 24).TransferActionId = 10042;
        server.Api.Store.CustomInfo.Add(new CustomInfoTable { Id = 901, ItemId = 8, TypeId = 275, Value = "1" });
        Start("Fill");
        app.Scan("A1");
        app.Scan("E5");
        Next();
        Next();
        app.Tap("transfer_save_and_transfer");
        app.Dialog("Yes");
        app.Tap("enter_container_scan");
        app.Scan("P9");
        Next();
        Assert.Contains("[enter_assets_count] 1 of 1", app.Screen);
        Next();
        app.Tap("record_materials_add");
        app.Type("material_details_lot_number", "LS2");
        app.Menu("Done");
        Next();
        Assert.Contains("1. A1\n    2. E5", app.Screen);
        app.Tap("over_capacity_save_and_exit");
        Assert.Contains("dialog: Confirm save and exit: Confirm save and exit over capacity [Yes] [No]", app.Screen);
        app.Dialog("Yes");
        app.Tap("home_sync_button");
        app.Wait();

        Assert.Equal(["A1", "E5"], Assert.Single(server.Api.Received<Fill>()).Assets.Tagged.Select(a => a.Tag.Value));
        var closed = Assert.Single(server.Api.Received<CloseContainerRequest>());
        Assert.Equal((10042, "P9"), (closed.ActionTId, closed.ContainerTag));
        Assert.Equal([20], server.Api.Store.ContainerAssets.Where(r => r.ContainerId == 900 && !r.IsRemoved).Select(r => r.AssetId));
    }
}
