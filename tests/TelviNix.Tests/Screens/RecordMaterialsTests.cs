using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Server;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the filler sorts a container for filling with its material, then records the materials used on it from the
/// home screen through the real screens: scans the container, picks the material that its sort put in, enters the
/// quantity used, and syncs; the server keeps the materials recorded on the container.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class RecordMaterialsTests(AndroidApp app) : IDisposable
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

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    [Fact]
    public void TheMaterialsUsedOnAContainerReachTheServer()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        Assert.True(app.TapAction("Sort Container For Filling"));
        Assert.True(app.Tap("enter_container_scan"));
        Assert.True(app.Scan("P9"));
        Next();
        Assert.True(app.Scan("A1"));
        Next();
        Assert.True(app.Tap("record_materials_add"));
        Assert.True(app.Type("material_details_lot_number", "LS1"));
        Assert.True(app.Menu("Done"));
        Next();
        Assert.True(app.Tap("home_sync_button"));
        app.Wait();

        Assert.True(app.TapAction("Record Materials"));
        Assert.True(app.Tap("enter_container_scan"));
        Assert.True(app.Scan("P9"));
        Next();
        Assert.Contains("1. SEAL | LS1 | " + LocalizableStrings.UsedQuantity + ": 0", app.Screen);
        Assert.True(app.Tap("record_materials_lines", 1));
        Assert.True(app.Type("material_code_lot_react_quantity_value", "2"));
        Assert.True(app.Menu("Done"));
        Assert.Contains("1. SEAL | LS1 | " + LocalizableStrings.UsedQuantity + ": 2", app.Screen);
        Next();
        Assert.True(app.Tap("home_sync_button"));
        app.Wait();

        var record = Assert.Single(server.Api.Received<CreateRecordMaterialsRecord>());
        var material = Assert.Single(record.Materials);
        Assert.Equal((1, "LS1", 2, 0), (material.MaterialCodeId, material.LotNumber, material.QuantityUsed, material.QuantityReturned));
        Assert.Contains(server.Api.Store.ContainerStates.Single(c => c.ContainerId == 900).Materials, m => m.ActionId == 10031 && m.MaterialCodeId == 1);
    }
}
