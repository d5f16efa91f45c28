using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Job: the driver takes cylinders back from a customer (return assets); the vendor receipt is
/// tested through the screens (Screens/VendorReceiveTests).
/// </summary>
[Collection(AppHostCollection.Name)]
public class ReturnAndReceiveTests
{
    private readonly AppHost app;

    public ReturnAndReceiveTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3);
        app.Asset(12, "B2", 3, holderId: 40);
    }

    private static async Task Scan<TAdapter>(HostDouble<TAdapter> screen, params string[] tags) where TAdapter : class
    {
        await screen.Run("InitializeAsync");
        foreach (var tag in tags)
        {
            await screen.Run("HardwareScanReceived", tag, TagType.Barcode);
        }

        await screen.Run("Next");
    }

    [Fact]
    public async Task CylindersTakenBackFromACustomerAreSavedAsReturns()
    {
        var action = app.Start<ReturnAssetsAction>(4, ActionSubType.NotApplicable, MobileViews.EnterAssets);
        action.Holder = new Holder { TId = 40, MId = "C40", Name = "Acme" };
        var screen = HostDouble<IEnterAssetsAdapter>.Create().With("Action", action);
        _ = new EnterAssetsController(screen.Instance);

        await Scan(screen, "B2");

        var record = AppHost.Restore<ReturnAssetsAction>(Assert.Single(app.QueuedRecords));
        Assert.True(Assert.Single(record.Assets).IsReturn);
        Assert.Equal(40, record.Holder.TId);
    }
}
