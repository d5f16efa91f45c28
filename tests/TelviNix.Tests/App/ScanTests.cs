using Android.App;
using Android.Content;
using TelviNix.Mobile;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Receivers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

/// <summary>
/// Barcodes from a Zebra scanner arrive as DataWedge broadcasts to the screen that accepts them.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class ScanTests : IDisposable
{
    private readonly AndroidApp app;
    private readonly AppServer server;

    public ScanTests(AndroidApp app, AppServer server)
    {
        this.app = app;
        this.server = server;
    }

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        Preferences.PreferredScanMethod = null;
        Preferences.AuthenticationSession = null;
    }

    /// <summary>
    /// A screen that never accepts scans gets none; one that accepts them when preferred gets them
    /// only from the preferred scanner; one that always accepts them makes that scanner the
    /// preferred one. An empty scan never arrives.
    /// </summary>
    [Theory]
    [InlineData(BarcodeHardwareScanAcceptance.Never, BarcodeHardwareScannerType.ZebraDataWedge, "0042", null, BarcodeHardwareScannerType.ZebraDataWedge)]
    [InlineData(BarcodeHardwareScanAcceptance.WhenPreferred, BarcodeHardwareScannerType.ZebraDataWedge, "0042", "0042", BarcodeHardwareScannerType.ZebraDataWedge)]
    [InlineData(BarcodeHardwareScanAcceptance.WhenPreferred, BarcodeHardwareScannerType.GenericHid, "0042", null, BarcodeHardwareScannerType.GenericHid)]
    [InlineData(BarcodeHardwareScanAcceptance.Always, BarcodeHardwareScannerType.GenericHid, "0042", "0042", BarcodeHardwareScannerType.ZebraDataWedge)]
    [InlineData(BarcodeHardwareScanAcceptance.Always, BarcodeHardwareScannerType.None, "", null, BarcodeHardwareScannerType.None)]
    public void DataWedgeScansReachTheScreenAsItAccepts(
        BarcodeHardwareScanAcceptance acceptance, BarcodeHardwareScannerType preferred, string scanned, string received, BarcodeHardwareScannerType preferredAfter)
    {
        app.StartLauncher();
        Preferences.BarcodeHardwareScannerType = preferred;
        string arrived = null;
        DataWedgeScanReceiver receiver = null;
        var screen = (BaseActivity)ActivityThread.CurrentActivity;

        app.Run(() =>
        {
            receiver = new DataWedgeScanReceiverRegistrationService().RegisterZebraDataWedgeScanReceiver(screen, acceptance, (value, _) => arrived = value);
            screen.SendBroadcast(new Intent(DataWedgeScanReceiver.ZebraDataWedgeIntentName)
                .AddCategory(DataWedgeScanReceiver.ZebraDataWedgeIntentCategory)
                .PutExtra(DataWedgeScanReceiver.ZebraDataWedgeIntentDataKey, scanned));
        });
        if (receiver != null)
        {
            app.Run(() => screen.UnregisterReceiver(receiver));
        }

        Assert.Equal(received, arrived);
        Assert.Equal(preferredAfter, Preferences.BarcodeHardwareScannerType);
    }

    /// <summary>
    /// A screen's controller says which scans it accepts as it initializes, after the screen resumed: the device's
    /// scan reaches a screen that takes them when the app prefers the scanner (here it selects the scanned code).
    /// </summary>
    [Fact]
    public void TheDevicesScanReachesAScreenThatTakesScansWhenPreferred()
    {
        app.SignIn(server);
        Preferences.PreferredScanMethod = "hardware";
        Preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        var home = (BaseActivity)ActivityThread.CurrentActivity;
        app.Run(() => IoC.Resolve<INavigationProvider>().ShowModalAsync<SelectItemResult<ProductCode>>(
            home, MobileViews.SelectItem, SearchOptions.FromProductCodeSearchType(ProductSearchTypes.AllProductCodes)));

        Assert.True(app.Scan("AR50"));

        Assert.Contains("1. AR50 | Argon 50 l", app.Screen);
        Assert.Contains("menu: [Done]", app.Screen);
    }
}
