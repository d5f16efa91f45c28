using System.Text.RegularExpressions;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Maintenance jobs (group D's screens): standard maintenance in house or at a customer, with key
/// fields, intake, work orders with their service items, sending to maintenance and condemning, from
/// the action on the home screen to what the server keeps once the record is synced. Each test has a
/// server of its own, as the records change its assets.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class MaintenanceTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Signs in, with the device's DataWedge scanner as the preferred way to scan.</summary>
    private void SignIn()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
    }

    /// <summary>The number of the shown row with this text.</summary>
    private static int Row(string screen, string text) =>
        int.Parse(Regex.Match(screen, $@"^\s+(\d+)\. {Regex.Escape(text)}( \(checked\))?$", RegexOptions.Multiline).Groups[1].Value);

    /// <summary>Taps the shown row with this text of the list.</summary>
    private void Choose(string list, string text) => Assert.True(app.Tap(list, Row(app.Screen, text)), app.Screen);

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"), app.Screen);

    private void ScanAssets(params string[] tags)
    {
        foreach (var tag in tags)
        {
            Assert.True(app.Scan(tag), app.Screen);
        }
    }

    /// <summary>Sends the records kept on the device with the drawer's Sync.</summary>
    private void Sync()
    {
        Assert.True(app.Menu("Sync"), app.Screen);
        app.Wait();
    }

    private AssetTable Asset(string tag) => server.Api.Store.Assets.Single(a => a.TrackNum == tag);

    [Fact]
    public void MaintenanceAtACustomerLeavesTheScannedCylindersWithTheCustomer()
    {
        server.Api.Store.DeviceConfig.MaintenanceEnableAtCustomer = true;
        SignIn();
        Assert.True(app.TapAction("Maintenance"));
        Choose("maintenance_type_list", "Customer");
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Tap("maintenance_type_customer"));
        Choose("searchable_list_items", "C40 - Acme Welding");
        Next();
        ScanAssets("A1", "C3");
        Next();
        Assert.Contains("Acme Welding", app.Screen);
        Next();
        Sync();

        var record = Assert.Single(server.Api.Received<CreateMaintenanceRecord>());
        Assert.Equal(40, record.Customer.TId);
        Assert.Equal(["A1", "C3"], record.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.All(new[] { Asset("A1"), Asset("C3") }, a => Assert.Equal(40, a.HolderId));
    }
}
