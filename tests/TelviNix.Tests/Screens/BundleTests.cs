using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of bundles and packs, from the home screen through the real screens to what the server keeps once
/// the record is synced.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class BundleTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void AnUnmadePackNoLongerHoldsItsAssetsOnTheServer()
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.TapAction("Unmake Pack"));
        app.Scan("A1");
        Assert.Contains("toast: " + LocalizableStrings.AssetLookupAssetNotFoundMessage, app.Screen);
        app.Scan("P9");
        app.Tap("scan_done");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(20, Assert.Single(record.SubActions).TId);
        Assert.Equal(["P9", "J10"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.DoesNotContain(server.Api.Store.ContainerAssets, r => r.AssetId == 20 && !r.IsRemoved);
    }

    [Fact]
    public void ANewBundleWithItsQuantityIsKeptOnTheServer()
    {
        app.SignIn(server);
        Assert.True(app.TapAction("Make Bundle"));
        app.Type("collect_serial_value", "SB1");
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 4);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[dynamic_form_warning] " + LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing("Bundle quantity"), app.Screen);
        app.Type("text_box_value", "2");
        app.Tap("bottom_action_bar_right");
        app.Type("review_tag_value", "BN1");
        Assert.Contains("[review_lot_number] 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var bundle = Assert.Single(Assert.Single(server.Api.Received<MakeBundle>()).Assets.Tagged);
        Assert.Equal(("BN1", "SB1", 3), (bundle.Tag.Value, bundle.SerialNumber, bundle.ProductCode.TId));
        var asset = server.Api.Store.Assets.Single(a => a.TrackNum == "BN1");
        Assert.Equal("2", server.Api.Store.AssetDetails.Single(d => d.AssetId == asset.Id).Properties[322]);
    }

    [Fact]
    public void ANewPackOfTwoEmptyCylindersIsKeptOnTheServer()
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.TapAction("Pack"));
        app.Type("collect_serial_value", "SPK1");
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 6);
        app.Tap("bottom_action_bar_right");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Type("review_tag_value", "PK1");
        app.Tap("dropdown_value", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("D4");
        Assert.Contains("[scan_count] 1 of 2", app.Screen);
        app.Scan("A1");
        Assert.Contains("toast: " + LocalizableStrings.PackedAssetMustHaveCompatibleUseStates.FormatUsing("Empty"), app.Screen);
        app.Scan("H8");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var pack = Assert.Single(server.Api.Received<Pack>());
        Assert.Equal(["D4", "H8", "PK1"], pack.Assets.Tagged.Select(a => a.Tag.Value));
        var asset = server.Api.Store.Assets.Single(a => a.TrackNum == "PK1");
        Assert.Equal("2", server.Api.Store.AssetDetails.Single(d => d.AssetId == asset.Id).Properties[9]);
        var container = server.Api.Store.Containers.Single(c => c.AssetId == asset.Id).Id;
        Assert.Equal([14, 18], server.Api.Store.ContainerAssets.Where(r => r.ContainerId == container && !r.IsRemoved).Select(r => r.AssetId));
    }

    [Fact]
    public void ABundlePackedWithTwoCylindersHoldsThemOnTheServer()
    {
        server.Api.Store.DeviceConfig.AddNewModeTAMobile7 = TAMobile7AddNewModes.GenericWithLookup;
        server.Api.Store.DeviceConfig.EnableAssetLookupOnTAMobile7 = true;
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = "camera";
        Assert.True(app.TapAction("Pack"));
        app.Type("collect_tag_value", "K11");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Type("key_fields_serial", "S-K11");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[dropdown_value] 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Scan("C3");
        Assert.Contains("toast: " + LocalizableStrings.FullPackedAssetMustHaveTheSameProductCode.FormatUsing("Full"), app.Screen);
        app.Scan("E5");
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var pack = Assert.Single(server.Api.Received<Pack>());
        Assert.Equal(["A1", "E5", "K11"], pack.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal("2", server.Api.Store.AssetDetails.Single(d => d.AssetId == 21).Properties[9]);
        var container = server.Api.Store.Containers.Single(c => c.AssetId == 21).Id;
        Assert.Equal([11, 15], server.Api.Store.ContainerAssets.Where(r => r.ContainerId == container && !r.IsRemoved).Select(r => r.AssetId));
    }
}
