using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: replacing an asset's barcode from the home screen: the asset by its old tag, then its new tag; once
/// synced the server knows the asset by the new tag. Online, a new tag that another asset already has is
/// refused before saving.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class ReplaceBarcodeTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Theory]
    [InlineData(ReplaceBarcodeActionModes.Offline)]
    [InlineData(ReplaceBarcodeActionModes.Online)]
    public void TheAssetIsKnownByItsNewTagOnTheServer(ReplaceBarcodeActionModes mode)
    {
        server.Api.Store.DeviceConfig.ReplaceBarcodeActionMode = mode;
        app.SignIn(server);

        Assert.True(app.TapAction("Replace Barcode"));
        app.Type("replace_barcode_tag_value", "A1");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[replace_barcode_old_tag] Tag: A1", app.Screen);
        app.Type("replace_barcode_tag_value", "B2");
        var used = app.Screen;
        Assert.Equal(mode == ReplaceBarcodeActionModes.Online, used.Contains($"[replace_barcode_warning] {LocalizableStrings.BarcodeAlreadyUsed}"));
        app.Type("replace_barcode_tag_value", "N1");
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var record = Assert.Single(server.Api.Received<CreateReplaceBarcodeRecord>());
        Assert.Equal(("A1", "N1"), (record.OldTag, record.NewTag));
        Assert.Equal(11, server.Api.Store.Assets.Single(a => a.TrackNum == "N1").Id);
    }
}
