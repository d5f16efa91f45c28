using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: the filler sets the expiration dates of scanned cylinders (a date asked for each one; one left without
/// a date is not taken), and empties a scanned container, from the home screen through the real screens to the
/// record that the server keeps once it is synced.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class AssetRecordTests(AndroidApp app) : IDisposable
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

    private void SaveAndSync()
    {
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();
    }

    [Fact]
    public void TheEnteredExpirationDateReachesTheServerAndACylinderLeftWithoutOneIsNotTaken()
    {
        Start("Set Expiration Date");
        app.Scan("A1");
        Assert.True(app.Type("expiration_date_value", new DateTime(2031, 12, 31).ToShortDateString()));
        app.Tap("expiration_date_done");
        app.Scan("E5");
        app.Tap("expiration_date_cancel");
        Assert.Contains("[enter_assets_count] 1", app.Screen);
        SaveAndSync();

        var asset = Assert.Single(Assert.Single(server.Api.Received<SetAssetExpirationDateRequest>()).Assets.Tagged);
        Assert.Equal(("A1", new DateTime(2031, 12, 31)), (asset.Tag.Value, asset.ExpirationDate?.ToLocalTime().Date));
    }

    [Fact]
    public void AnEmptiedContainerReachesTheServer()
    {
        Start("Empty Container");
        app.Scan("P9");
        SaveAndSync();

        var container = Assert.Single(Assert.Single(server.Api.Received<CreateEmptyContainerRecord>()).Containers.Tagged);
        Assert.Equal((900, "P9"), (container.ContainerTId, container.Tag.Value));
    }
}
