using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the warehouse receives cylinders from a vendor, from the home screen through the real screens to the
/// record that the server keeps once it is synced: for a chosen product code (looked up on the device, or on the
/// server, where a cylinder it does not know gets its barcode and serial number), or each cylinder with the full
/// product code of its own (a new cylinder gets its code on the server); the receipt's lot number, purchase order
/// (which the seed requires) and expiration date are entered before the cylinders.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class VendorReceiveTests(AndroidApp app) : IDisposable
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

    [Theory]
    [InlineData(VendorReceiveTypes.Normal, "D4 5 S-D4, NEW1 5")]
    [InlineData(VendorReceiveTypes.NormalWithOnlineLookup, "D4 5 S-D4, NEW1 5 SN41")]
    [InlineData(VendorReceiveTypes.GeneratedProductCode, "D4 3 S-D4, NEW1")]
    public void ReceivedCylindersReachTheServerWithTheirProductCodes(VendorReceiveTypes type, string received)
    {
        server.Api.Store.DeviceConfig.VendorReceiveType = type;
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        Assert.True(app.TapAction("Vendor Receive"));
        if (type != VendorReceiveTypes.GeneratedProductCode)
        {
            app.Tap("searchable_list_items", 1);
            app.Tap("bottom_action_bar_right");
        }

        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Type("receive_lot_number", "L2002");
        app.Type("receive_expiration_date", new DateTime(2031, 6, 30).ToShortDateString());
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        app.Type("receive_purchase_order", "PO-77");
        app.Tap("bottom_action_bar_right");
        app.Scan("D4");
        app.Scan("NEW1");
        if (type == VendorReceiveTypes.NormalWithOnlineLookup)
        {
            // The server does not know NEW1: its barcode stays, and the serial number that the seed requires is entered.
            Assert.Contains("menu: [Done (disabled)]", app.Screen);
            app.Type("collect_serial_value", "SN41");
            app.Menu("Done");
        }

        app.Tap("bottom_action_bar_right");
        Assert.Contains("1. Summary num assets | 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var receipt = Assert.Single(server.Api.Received<CreateVendorReceiveRecord>());
        Assert.Equal(received, string.Join(", ", receipt.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.ProductCode?.TId} {a.SerialNumber}".TrimEnd())));
        Assert.Equal(1, receipt.Ownership.TId);
        Assert.Equal(("L2002", "PO-77"), (receipt.LotNumber, receipt.PurchaseOrder));
        Assert.All(receipt.Assets.Tagged, a => Assert.Equal("2031-06-30", a.ExpirationDate));
        Assert.Contains(server.Api.Store.Assets, a => a.TrackNum == "NEW1" && a.LotNumber == "L2002");
    }
}
