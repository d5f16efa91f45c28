using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// The rules every scanned cylinder goes through (AssetEntryService.ResolveAsset): its direction and
/// whether an unknown cylinder is taken.
/// </summary>
[Collection(AppHostCollection.Name)]
public class AssetEntryServiceTests
{
    private readonly AppHost app;
    private readonly HostDouble<IActionAdapter> screen = HostDouble<IActionAdapter>.Create();

    public AssetEntryServiceTests(AppHost app)
    {
        this.app = app;
        app.SignedIn(new DeviceConfig { EnableAssetLookupOnTAMobile7 = true, ActionsRequiringKnownAssetsTAMobile7 = "5,3" });
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3);
    }

    private static Tag Scanned(string value) => new() { Value = value, EntryMethod = EntryMethod.Scanned };

    [Theory]
    [InlineData(AssetEntryMode.ShipOnly, false, true)]
    [InlineData(AssetEntryMode.ReturnOnly, true, false)]
    [InlineData(AssetEntryMode.ShipAndReturn, true, true)]
    [InlineData(AssetEntryMode.ShipAndReturn, false, false)]
    public async Task TheEntryModeDecidesTheDirectionOverTheScreensMode(AssetEntryMode mode, bool scannedAsShip, bool shipped)
    {
        var action = app.Start<DeliveryAction>(3, ActionSubType.StandardDelivery, MobileViews.DeliveryScan);
        var service = new AssetEntryService(screen.Instance, new AssetsEntryOptions { EntryMode = mode, LookupType = LookupTypes.Local });

        var result = await service.ResolveAsset(action, Scanned("A1"), isShip: scannedAsShip);

        Assert.Equal(shipped, result.Asset.IsShip);
    }

    [Theory]
    [InlineData(3, nameof(LocalizableStrings.AssetLookupAsseNotFoundRequiredAssetMessage))]
    [InlineData(4, null)]
    public async Task AnUnknownCylinderIsRefusedOnlyByTheActionsThatMustKnowTheirAssets(int actionId, string error)
    {
        using var server = new LoopbackHttps(_ => (200, """{"totalRows":0,"rows":[]}"""));
        app.Preferences.Hostname = server.Hostname;
        var action = app.Start<ReturnAssetsAction>(actionId, ActionSubType.NotApplicable, MobileViews.EnterAssets);
        var service = new AssetEntryService(screen.Instance, action.EnterAssetsOptions.ScanOptions);

        var result = await service.ResolveAsset(action, Scanned("Z9"));

        Assert.Single(server.Requests);
        Assert.Equal(error == null ? null : typeof(LocalizableStrings).GetProperty(error)!.GetValue(null), result.ErrorMessage);
        Assert.Equal(error == null ? "Z9" : null, result.Asset?.Tag.Value);
    }
}
