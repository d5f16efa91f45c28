using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the photos of a delivery are uploaded: the driver (on the truck chosen in the drawer) takes two photos on the delivery's list, deletes one, and
/// the other reaches the server when the records are synced (the photo upload that the delivery leaves behind).
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PhotoTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void ThePhotoKeptOnADeliveryReachesTheServer()
    {
        server.Api.Store.DeviceConfig.PhotoCaptureEnabled = true;
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = PreferredScanMethods.Camera;
        app.Tap("drawer_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        Assert.True(app.TapAction("Deliver"));
        app.Scan("A1");
        app.Menu("Done");
        app.Tap("delivery_list_photos");
        app.Tap("photo_gallery_take");
        app.Tap("photo_gallery_take");
        app.Tap("photo_gallery_photos", 2);
        app.Tap("photo_gallery_delete");
        var kept = app.Screen.Split('\n').Single(l => l.Contains("1. IMG_")).Split("1. ")[1].Trim();
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Assert.True(app.Tap("bottom_action_bar_right"));
        app.Tap("home_sync_button");
        app.Wait();

        var uploaded = Directory.GetFiles(Path.Combine(server.Api.Store.DataDirectory, "media"), "*", SearchOption.AllDirectories);
        Assert.Equal([kept], uploaded.Select(Path.GetFileName));
    }
}
