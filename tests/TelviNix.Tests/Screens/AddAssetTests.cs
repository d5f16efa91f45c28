using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of adding assets, from the home screen through the real screens to the record that the server keeps: a new
/// cylinder (its serial number first, its product and ownership, the new barcode on the review, which the server
/// must not know yet), an existing cylinder found by its barcode and edited (the generic add-new with lookup), and
/// a temporary asset registered.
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

    [Fact]
    public void ANewCylinderReachesTheServerUnderABarcodeTheServerDoesNotKnowYet()
    {
        EnterNewCylinder("Add New With Lookup", "SN5");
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
}
