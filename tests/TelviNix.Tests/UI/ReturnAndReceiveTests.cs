using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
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
/// Job: the warehouse receives cylinders from a vendor for a product, purchase order and lot
/// (vendor receive). Taking cylinders back from a customer: Screens/ReturnAndOrderTests.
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
    public async Task CylindersReceivedFromAVendorAreSavedWithTheProductPurchaseOrderAndLot()
    {
        var action = app.Start<VendorReceiveAction>(40, ActionSubType.VendorReceiveNormal, MobileViews.VendorReceiveEnterAssetsOnline);
        action.ProductCode = IoC.Resolve<ProductCodeRepository>().Get(3);
        action.PurchaseOrder = "PO-9";
        action.LotNumber = ScannedItem.WithTag("LOT7");
        var screen = HostDouble<IVendorReceiveEnterAssetsOnlineAdapter>.Create().With("Action", action);
        _ = new VendorReceiveEnterAssetsOnlineController(screen.Instance);

        await Scan(screen, "A1");

        var record = AppHost.Restore<VendorReceiveAction>(Assert.Single(app.QueuedRecords));
        Assert.Equal(11, Assert.Single(record.Assets).AssetId);
        Assert.Equal(("OX20", "PO-9", "LOT7"), (record.ProductCode.Name, record.PurchaseOrder, record.LotNumber.Tag.Value));
    }
}
