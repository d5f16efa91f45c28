using System.Text.RegularExpressions;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Maintenance jobs (group D's screens): standard maintenance in house or at a customer, with key
/// fields, intake, work orders with their service items, sending to maintenance and condemning, from
/// the action on the home screen to what the server keeps once the record is synced. Each test has a
/// server of its own, as the records change its assets.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class MaintenanceTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Signs in, with the device's DataWedge scanner as the preferred way to scan.</summary>
    private void SignIn()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
    }

    /// <summary>The number of the shown row with this text.</summary>
    private static int Row(string screen, string text) =>
        int.Parse(Regex.Match(screen, $@"^\s+(\d+)\. {Regex.Escape(text)}( \(checked\))?$", RegexOptions.Multiline).Groups[1].Value);

    /// <summary>Taps the shown row with this text of the list.</summary>
    private void Choose(string list, string text) => Assert.True(app.Tap(list, Row(app.Screen, text)), app.Screen);

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"), app.Screen);

    private void ScanAssets(params string[] tags)
    {
        foreach (var tag in tags)
        {
            Assert.True(app.Scan(tag), app.Screen);
        }
    }

    /// <summary>Sends the records kept on the device with the drawer's Sync.</summary>
    private void Sync()
    {
        Assert.True(app.Menu("Sync"), app.Screen);
        app.Wait();
    }

    private AssetTable Asset(string tag) => server.Api.Store.Assets.Single(a => a.TrackNum == tag);

    [Fact]
    public void MaintenanceAtACustomerLeavesTheScannedCylindersWithTheCustomer()
    {
        server.Api.Store.DeviceConfig.MaintenanceEnableAtCustomer = true;
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        Choose("maintenance_type_list", "Customer");
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Tap("maintenance_type_customer"));
        Choose("searchable_list_items", "C40 - Acme Welding");
        Next();
        ScanAssets("A1", "C3");
        Next();
        Next();
        Assert.Contains("Acme Welding", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(40, record.Customer.TId);
        Assert.Equal(["A1", "C3"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.All(new[] { Asset("A1"), Asset("C3") }, a => Assert.Equal(40, a.HolderId));
    }

    [Fact]
    public void MaintenanceInHouseRecordsTheSubActionsChosenAfterTheCylinders()
    {
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        ScanAssets("A1", "C3");
        Next();
        Choose("sub_actions_list", "Repaint");
        Choose("sub_actions_list", "Requalification | Grouped sub action count detail: 0, 2");
        Choose("sub_action_group_list", "Hydrostatic test");
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.Contains("1. Requalification | Grouped sub action count detail: 1, 2 (checked)", app.Screen);
        // Another cylinder: the sub-actions chosen for the first two are cleared, to be chosen again.
        Assert.True(app.Tap("bottom_action_bar_left"), app.Screen);
        ScanAssets("E5");
        Next();
        Assert.DoesNotContain("(checked)", app.Screen);
        Choose("sub_actions_list", "Valve check");
        Choose("sub_actions_list", "Requalification | Grouped sub action count detail: 0, 2");
        Choose("sub_action_group_list", "Hydrostatic test");
        Choose("sub_action_group_list", "Visual inspection");
        Assert.True(app.Menu("Done"), app.Screen);
        Next();
        Assert.Contains("3. Maintenance sub actions | 3", app.Screen);
        Assert.Contains("6. Visual inspection", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(["A1", "C3", "E5"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal([41, 43, 44], record.SubActions.Select(s => s.TId).Order());
    }

    [Fact]
    public void ASubActionThatEveryCylinderIsFlaggedForStartsChosenAndOneThatSomeAreIsWarnedAbout()
    {
        server.Api.Store.DeviceConfig.EnableAssetLookupOnTAMobile7 = true;
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        // G7 is due for requalification, which calls for the hydrostatic test.
        ScanAssets("G7");
        Next();
        Assert.Contains("1. Requalification | Grouped sub action count detail: 1, 2 (checked)", app.Screen);
        Assert.True(app.Tap("bottom_action_bar_left"), app.Screen);
        ScanAssets("A1");
        Next();
        Assert.Contains("[sub_actions_warning] Flagged for maintenance note Hydrostatic test", app.Screen);
        Assert.Contains("1. Requalification | Grouped sub action count detail: 0, 2 | Child actions flagged but not selected 1: 2", app.Screen);
        Choose("sub_actions_list", "Requalification | Grouped sub action count detail: 0, 2 | Child actions flagged but not selected 1: 2");
        Choose("sub_action_group_list", "Hydrostatic test | Assets flagged for sub action note 1 2");
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.DoesNotContain("sub_actions_warning", app.Screen);
        Next();
        Next();
        Sync();

        Assert.Equal(43, Assert.Single(Assert.Single(server.Api.Received<CreateMaintenanceRecord>()).SubActions).TId);
    }

    [Fact]
    public void MaintenanceIntakeTakesTheScannedCylinderInFromTheCustomer()
    {
        SignIn();
        Assert.True(app.TapAction("Maintenance Intake"));
        Assert.True(app.Tap("collect_tag_scan"), app.Screen);
        Assert.True(app.Scan("A1"), app.Screen);
        Next();
        Assert.True(app.Tap("lstChoices", 1), app.Screen);
        Next();
        // The service items asked for: one from the search, one scanned by name; the one picked again stays once.
        Assert.True(app.Tap("service_items_add"), app.Screen);
        Choose("searchable_list_items", "HYDRO | Hydrostatic test");
        Assert.True(app.Tap("service_items_scan"), app.Screen);
        Assert.True(app.Scan("VALVE"), app.Screen);
        Assert.True(app.Tap("service_items_add"), app.Screen);
        Choose("searchable_list_items", "HYDRO | Hydrostatic test");
        Assert.Contains("2. HYDRO | Hydrostatic test", app.Screen);
        Next();
        Assert.Contains("[bottom_action_bar_right] Save (disabled)", app.Screen);
        Assert.True(app.Tap("maintenance_intake_customer"));
        Choose("searchable_list_items", "C41 - Bay Hospital");
        Assert.True(app.Type("maintenance_intake_notes", "Valve leaks"));
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateAssetIntakeRecord>());
        Assert.Equal((41, "Valve leaks", "A1"), (record.Customer.TId, record.Notes, record.Assets.Tagged.Single().Tag.Value));
        Assert.Equal([30, 31], record.ServiceItems.Select(s => s.ServiceProductCode.TId).Order());
        Assert.Equal(1, Asset("A1").LocationId);
    }

    /// <summary>Takes the work order WO600, which the work order's first step lists (and chooses) as the one of the seed's trip.</summary>
    private void OpenWorkOrder()
    {
        Assert.True(app.TapAction("Maintenance Work Order"));
        Assert.Contains("[searchable_row_value] TRIP1", app.Screen);
        Assert.Contains("1. WO600 Acme Welding (checked)", app.Screen);
        Next();
    }

    [Fact]
    public void AWorkOrderKeepsTheCylindersServicedForItsNewServiceItemAndTheHardGoodsUsed()
    {
        server.Api.Store.DeviceConfig.IsHardGoodsEnabled = true;
        SignIn();
        OpenWorkOrder();
        Assert.True(app.Menu("Add service item"), app.Screen);
        Choose("searchable_list_items", "HYDRO | Hydrostatic test");
        Assert.True(app.Menu("Next"), app.Screen);
        Assert.True(app.Tap("service_item_scan"), app.Screen);
        // C3 holds argon, the order oxygen: the technician leaves it out.
        ScanAssets("A1", "C3");
        Assert.True(app.Dialog("Cancel"), app.Screen);
        ScanAssets("E5");
        Assert.True(app.Tap("scan_done"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.Contains("1. HYDRO  0  2", app.Screen);
        // The service item's row opens it again, for its notes.
        Assert.True(app.Tap("work_order_lines", 1), app.Screen);
        Assert.True(app.Type("service_item_notes", "Passed"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.True(app.Menu("Add hard good"), app.Screen);
        Choose("searchable_list_items", "GLOVES | Cryogenic gloves");
        Assert.True(app.Menu("Next"), app.Screen);
        Assert.True(app.Tap("work_order_quantity_increment"), app.Screen);
        Assert.True(app.Tap("work_order_quantity_increment"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Next();
        Assert.Contains("Maintenance order number: WO600", app.Screen);
        Assert.Contains("HYDRO  0  2", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal("WO600", record.OrderNumberScannable.Value);
        Assert.Equal(["A1", "E5"], record.Assets.Tagged.Select(a => a.Tag.Value));
        // WO600 is a maintenance at the customer's: the record names Acme Welding, who then holds the cylinders.
        Assert.Equal(40, record.Customer?.TId);
        Assert.All(new[] { Asset("A1"), Asset("E5") }, a => Assert.Equal(40, a.HolderId));
        Assert.Equal((30, 2, "Passed"), record.ServiceItems.Select(s => (s.ProductCode.TId, (int)s.Quantity, s.ServiceNotes)).Single());
        Assert.Equal((21, 2), record.HardGoods.Select(h => (h.ProductCode.TId, (int)h.Quantity)).Single());
        Assert.True(server.Api.Store.MaintenanceOrders.Single().IsInProgress);
    }

    [Fact]
    public void AHardGoodAddedToAWorkOrderIsRefusedUntilItHasAQuantity()
    {
        SignIn();
        OpenWorkOrder();
        Assert.True(app.Menu("Add hard good"), app.Screen);
        Choose("searchable_list_items", "GLOVES | Cryogenic gloves");
        Assert.True(app.Menu("Next"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.Contains("[work_order_quantity_warning] Quantity out of range: 1, 99999", app.Screen);
        Assert.True(app.Tap("work_order_quantity_increment"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.Contains("1. GLOVES  0  1", app.Screen);
        Assert.True(app.Menu("Complete order"), app.Screen);
        Assert.True(app.Dialog("Yes"), app.Screen);
        Sync();
    }

    [Fact]
    public void AWorkOrderEnteredByHandIsKeptUnderItsNumberWithTheCustomInfoItsServiceAsks()
    {
        SignIn();
        Assert.True(app.TapAction("Maintenance Work Order"));
        Assert.True(app.Menu("Enter order"), app.Screen);
        Assert.True(app.Tap("delivery_info_customer"), app.Screen);
        Assert.True(app.Type("searchable_list_search", "C41"), app.Screen);
        app.Wait();
        Assert.True(app.Type("delivery_info_order_number", "WO777"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.Contains("1. WO777 Bay Hospital (checked)", app.Screen);
        Next();
        Assert.True(app.Menu("Add service item"), app.Screen);
        Choose("searchable_list_items", "VALVE | Valve replacement");
        Assert.True(app.Menu("Next"), app.Screen);
        Assert.True(app.Tap("service_item_scan"), app.Screen);
        // Its sub-action asks each scanned cylinder's valve torque, and all its cylinders' valve type.
        ScanAssets("A1");
        Assert.True(app.Type("KeyFieldText", "25"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Assert.True(app.Tap("scan_done"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Next();
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Type("KeyFieldText", "Brass"), app.Screen);
        Next();
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(("WO777", ValueEntryMethod.Manual, 41), (record.OrderNumberScannable.Value, record.OrderNumberScannable.EntryMethod, record.Customer?.TId));
        var asset = record.Assets.Tagged.Single();
        Assert.Equal("A1", asset.Tag.Value);
        Assert.Equal([(10, "Brass"), (11, "25")], asset.CustomProperties.Select(p => (p.TId, p.Value)).OrderBy(p => p.TId));
    }

    [Fact]
    public void CompletingAWorkOrderClosesItOnTheServer()
    {
        SignIn();
        OpenWorkOrder();
        Assert.True(app.Menu("Complete order"), app.Screen);
        Assert.True(app.Dialog("Yes"), app.Screen);
        Assert.Contains("== HomeActivity", app.Screen);
        Sync();

        Assert.Equal("WO600", Assert.Single(server.Api.Received<CreateCompleteMaintenanceRecord>()).OrderNumberScannable.Value);
        Assert.True(server.Api.Store.MaintenanceOrders.Single().IsOrderCompleted);
    }

    [Fact]
    public void CondemningJunksTheScannedCylindersAndTakesNoUnknownTag()
    {
        SignIn();
        Assert.True(app.TapAction("Condemn Assets"));
        ScanAssets("A1", "C3", "NOPE");
        Assert.Contains("2. C3 | Argon 50 l", app.Screen);
        Assert.DoesNotContain("NOPE", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateCondemnAssetsRecord>());
        Assert.Equal(["A1", "C3"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.All(new[] { Asset("A1"), Asset("C3") }, a => Assert.Equal(3, a.Status));
    }

    [Fact]
    public void SendingToMaintenanceAsksTheReasonFirstAndSendsTheScannedCylinders()
    {
        SignIn();
        Assert.True(app.TapAction("Send To Maintenance"));
        Assert.Contains("== DynamicFormActivity: Maintenance reason", app.Screen);
        Next();
        Assert.Contains("Dynamic field required: Reason", app.Screen);
        Assert.True(app.Type("text_box_value", "Valve leaks"));
        Next();
        ScanAssets("A1", "NOPE", "C3");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateSendMultipleAssetsToMaintenanceRecord>());
        Assert.Equal(["A1", "C3"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal("Valve leaks", Assert.Single(record.DynamicFormEntries).Value.Text);
    }

    [Fact]
    public void MaintenanceInHouseByKeyFieldsServicesTheScannedCylinderAndHandsItToUpdateAsset()
    {
        server.Api.Store.DeviceConfig.EnableMaintenanceKeyFieldVerification = true;
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        Assert.True(app.Menu("Item enter key fields"), app.Screen);
        Assert.True(app.Tap("collect_tag_scan"), app.Screen);
        // An unknown tag: the dialog that says so takes the input, and Previous under it gets none.
        Assert.True(app.Scan("ZZ9"), app.Screen);
        Next();
        Assert.False(app.Tap("bottom_action_bar_left"));
        Assert.True(app.Dialog("Ok"), app.Screen);
        Assert.True(app.Tap("collect_tag_scan"), app.Screen);
        Assert.True(app.Scan("A1"), app.Screen);
        Next();
        Next();
        Assert.Contains("2. Location | Main Branch", app.Screen);
        Next();
        // The saved record hands the cylinder on to Update Asset (action 4), which finds it by its tag.
        Assert.Contains("== ChooseAssetActivity: Update Asset", app.Screen);
        for (var step = 0; step < 5; step++)
        {
            Next();
        }

        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal((1, "A1"), (record.Location.TId, record.Assets.Tagged.Single().Tag.Value));
        Assert.Null(record.Customer);
        var update = Assert.Single(Assert.Single(server.Api.Received<AddNewAssets>()).Assets.Tagged);
        Assert.Equal((11, "A1", "S-A1"), (update.TId.Value, update.Tag.Value, update.SerialNumber));
    }

    [Fact]
    public void ADewarLackingItsValveTypeHasItCollectedAndKeptOnTheServer()
    {
        server.Api.Store.DeviceConfig.EnableAssetLookupOnTAMobile7 = true;
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        ScanAssets("F6");
        Assert.Contains("== CollectMissingPropertiesActivity", app.Screen);
        Assert.Contains("menu: [Done (disabled)]", app.Screen);
        Assert.True(app.Type("text_box_value", "CGA 295"), app.Screen);
        Assert.True(app.Menu("Done"), app.Screen);
        Next();
        Next();
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal("CGA 295", Assert.Single(record.DynamicFormEntries, e => e.FieldTId == 7201).Value.Text);
        Assert.Equal("CGA 295", server.Api.Store.AssetDetails.Single(d => d.AssetId == 16).Properties[160]);
    }
}
