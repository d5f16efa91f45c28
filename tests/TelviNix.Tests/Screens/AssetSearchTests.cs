using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: looking an asset up (asset search) from the home screen: the camera scan opens first, the
/// scanned asset's details come from the server; a keyed-in barcode the server doesn't know shows
/// why nothing was found.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class AssetSearchTests(AndroidApp app, AppServer server)
{
    [Fact]
    public void AScannedAssetShowsItsDetailsAndAnUnknownBarcodeIsNotFound()
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.Tap("home_action_page_actions", 25));
        Assert.StartsWith("== ScanAssetsActivity", app.Screen);

        app.Scan("A1");
        var found = app.Screen;
        Assert.StartsWith("== AssetSearchActivity", found);
        Assert.Contains("[asset_result_tag] A1", found);
        Assert.Contains("S-A1", found);
        Assert.Contains("OX20", found);

        app.Tap("asset_search_key_in");
        app.Type("manual_entry_value", "ZZ9");
        app.Menu("Done");
        Assert.Contains(LocalizableStrings.AssetNotFoundWithTrackingNumber.FormatUsing("ZZ9"), app.Screen);
    }
}
