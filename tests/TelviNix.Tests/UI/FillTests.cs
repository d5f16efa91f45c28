using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// The rack fill's lookup of each cylinder on the server when the server cannot answer or does not
/// find it once (the fills themselves are tested through the screens, Screens/FillTests).
/// </summary>
[Collection(AppHostCollection.Name)]
public class FillTests
{
    private readonly AppHost app;

    public FillTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3);
    }

    private static async Task<HostDouble<IFillWithWorkOrderEnterAssetsAdapter>> OpenEnterAssets(BaseAction action)
    {
        var screen = HostDouble<IFillWithWorkOrderEnterAssetsAdapter>.Create().With("Action", action);
        _ = new FillWithWorkOrderEnterAssetsController(screen.Instance);
        await screen.Run("InitializeAsync");
        return screen;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task WhenTheServerCannotAnswerARackFillTakesTheTagAsAnUnknownCylinder(bool online)
    {
        using var server = new LoopbackHttps(_ => (500, """{"responseStatus":{"message":"Lookup failed"}}"""));
        app.Preferences.Hostname = server.Hostname;
        app.Network.IsOnline = online;
        var action = StartRackFill();
        var screen = await OpenEnterAssets(action);

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        var asset = Assert.Single(action.Assets);
        Assert.Null(asset.AssetId);
        Assert.Equal("A1", asset.Tag.Value);
        Assert.Equal(online ? 1 : 0, server.Requests.Count);
    }

    [Theory]
    [InlineData(200, """{"totalRows":0,"rows":[]}""", nameof(LocalizableStrings.AssetLookupAssetNotFoundMessage))]
    [InlineData(200, """{"totalRows":2,"rows":[{"tId":11,"tag":"A1"},{"tId":12,"tag":"A1"}]}""", nameof(LocalizableStrings.AssetLookupMoreThanOneAssetFoundMessage))]
    [InlineData(200, """{"totalRows":1,"rows":[{"tId":11,"tag":"A1","message":"Cylinder condemned"}]}""", "Cylinder condemned")]
    public async Task ARackFillRefusesACylinderThatTheServerDoesNotFindOnce(int status, string body, string message)
    {
        using var server = new LoopbackHttps(_ => (status, body));
        app.Preferences.Hostname = server.Hostname;
        var screen = await OpenEnterAssets(StartRackFill());

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        Assert.Empty(AppData.CurrentAction.Assets);
        Assert.Equal(typeof(LocalizableStrings).GetProperty(message)?.GetValue(null) ?? message, Assert.Single(screen.Messages));
    }

    [Fact]
    public async Task WithProductCodeSelectionARackFillRefusesAnUnknownCylinderThatHasNoProductCode()
    {
        app.Configure(new DeviceConfig { EnableSelectionOfProductCodeInContainerFill = true });
        app.Network.IsOnline = false;
        var screen = await OpenEnterAssets(StartRackFill());

        await screen.Run("HardwareScanReceived", "Z9", TagType.Barcode);

        Assert.Empty(AppData.CurrentAction.Assets);
        Assert.Equal(string.Format(LocalizableStrings.AssetProductCodeInvalid, "Z9"), Assert.Single(screen.Messages));
    }

    private FillAction StartRackFill()
    {
        var action = app.Start<FillAction>(2, ActionSubType.RackFill, MobileViews.FillWithWorkOrderEnterAssets);
        action.Rack = new Rack { Id = 4, Name = "R4" };
        action.AssetFamily = new AssetFamily { Id = 6, Name = "Oxygen" };
        return action;
    }
}
