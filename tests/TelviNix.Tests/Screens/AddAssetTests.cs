using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of adding assets, from the home screen through the real screens to the record that the server keeps: a new
/// cylinder (its serial number first, its product and ownership, the new barcode on the review, which the server
/// must not know yet), an existing cylinder found by its barcode and edited (the generic add-new with lookup),
/// a temporary asset registered, a container with its key fields (its serial number, then its scanned barcode), and
/// containers without key fields, added one by one (a barcode in use is refused), one removed in their details.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class AddAssetTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Enters the serial number, OX20 and Company ownership, up to the review of a new asset.</summary>
    private void EnterNewCylinder(string action, string serialNumber)
    {
        app.SignIn(server);
        Assert.True(app.TapAction(action));
        app.Type("collect_serial_value", serialNumber);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 4);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Assert.StartsWith("== AssetDetailsReviewActivity", app.Screen);
    }

    private void SaveAndSync()
    {
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();
    }

    [Theory]
    [InlineData("Add New With Lookup")]
    [InlineData("Add New")]
    public void ANewCylinderReachesTheServerUnderABarcodeTheServerDoesNotKnowYet(string action)
    {
        EnterNewCylinder(action, "SN5");
        app.Type("review_tag_value", "A1");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("Barcode already used", app.Screen);
        app.Dialog("Ok");
        app.Type("review_tag_value", "N5");
        SaveAndSync();

        var asset = Assert.Single(Assert.Single(server.Api.Received<AddNewAssets>()).Assets.Tagged);
        Assert.Equal(("N5", "SN5", 3, 1), (asset.Tag.Value, asset.SerialNumber, asset.ProductCode.TId, asset.Ownership.TId));
    }

    [Fact]
    public void ACylinderFoundByItsBarcodeIsEditedOnTheServer()
    {
        server.Api.Store.DeviceConfig.AddNewModeTAMobile7 = TAMobile7AddNewModes.GenericWithLookup;
        app.SignIn(server);
        Assert.True(app.TapAction("Add New With Lookup"));
        app.Type("collect_tag_value", "A1");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[bottom_action_bar_right] Next\n", app.Screen.Replace("\r", ""));
        app.Tap("bottom_action_bar_right");
        app.Type("key_fields_serial", "S-A1");
        for (var step = 0; step < 4; step++)
        {
            app.Tap("bottom_action_bar_right");
        }

        Assert.Contains("[review_tag_value] A1", app.Screen);
        SaveAndSync();

        var asset = Assert.Single(Assert.Single(server.Api.Received<AddNewAssets>()).Assets.Tagged);
        Assert.Equal((11, "A1", "SA1"), (asset.TId, asset.Tag.Value, asset.SerialNumber));
    }

    [Fact]
    public void ARegisteredTemporaryAssetReachesTheServer()
    {
        EnterNewCylinder("Register Temporary Asset", "SN7");
        app.Type("review_tag_value", "T100");
        SaveAndSync();

        var asset = Assert.Single(Assert.Single(server.Api.Received<CreateRegisterTemporaryAssetRecord>()).Assets.Tagged);
        Assert.Equal(("T100", "SN7", 3), (asset.Tag.Value, asset.SerialNumber, asset.ProductCode.TId));
        Assert.Empty(server.Api.Received<AddNewAssets>());
    }

    [Fact]
    public void AContainerWithItsKeyFieldsReachesTheServer()
    {
        server.Api.Store.DeviceConfig.UseDetailedContainerActions = true;
        app.SignIn(server);
        Assert.True(app.TapAction("Add Container"));
        app.Type("collect_serial_value", "SP1");
        app.Tap("bottom_action_bar_right");
        app.Tap("BtnNewAsset");
        Assert.Contains("1. PAL12", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("review_tag_scan");
        app.Scan("K1");
        SaveAndSync();

        var container = Assert.Single(Assert.Single(server.Api.Received<AddNewContainers>()).Containers.Tagged);
        Assert.Equal(("K1", "SP1", 8), (container.Tag.Value, container.SerialNumber, container.ProductCode.TId));
    }

    [Fact]
    public void ContainersAddedOneByOneReachTheServerAndABarcodeInUseIsNotAdded()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Add Container"));
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        foreach (var tag in new[] { "K1", "A1", "K2", "K3" })
        {
            app.Tap("add_new_tag_scan");
            app.Scan(tag);
            app.Tap("add_new_add");
        }

        Assert.True(app.Tap("add_new_count"));
        Assert.Contains("3. Product code | PAL12 | Pallet of 12 cylinders", app.Screen);
        app.Tap("add_new_details_list", 9);
        Assert.Contains("9. K2 (checked)", app.Screen);
        app.Tap("context_menu_delete");
        Assert.True(app.Dialog("Remove"));
        app.Menu("Done");
        Assert.Contains("[add_new_count] 2", app.Screen);
        SaveAndSync();

        var containers = Assert.Single(server.Api.Received<AddNewContainers>()).Containers.Tagged;
        Assert.Equal(["K1 8 1", "K3 8 1"], containers.Select(c => $"{c.Tag.Value} {c.ProductCode.TId} {c.Ownership.TId}").Order());
    }
}
