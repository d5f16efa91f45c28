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
/// server), or each cylinder with the full product code of its own (a new cylinder gets its code on the server).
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
    [InlineData(VendorReceiveTypes.Normal, "NEW1", "D4 5, NEW1 5")]
    [InlineData(VendorReceiveTypes.NormalWithOnlineLookup, "H8", "D4 5, H8 5")]
    [InlineData(VendorReceiveTypes.GeneratedProductCode, "NEW1", "D4 3, NEW1 ")]
    public void ReceivedCylindersReachTheServerWithTheirProductCodes(VendorReceiveTypes type, string secondTag, string received)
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
        app.Scan("D4");
        app.Scan(secondTag);
        app.Tap("bottom_action_bar_right");
        Assert.Contains("1. Summary num assets | 2", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var receipt = Assert.Single(server.Api.Received<CreateVendorReceiveRecord>());
        Assert.Equal(received, string.Join(", ", receipt.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.ProductCode?.TId}")));
        Assert.Equal(1, receipt.Ownership.TId);
    }
}
