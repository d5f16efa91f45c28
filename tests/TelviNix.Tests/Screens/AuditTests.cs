using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the driver audits the cylinders at a customer from the home screen through the real screens, in the
/// device's offline or online audit mode: chooses the customer and all its departments, scans what is there (the
/// cylinder the server expects there and one it does not, both OX20, and the unknown ZZ5), looks at the line's assets,
/// names the audit, takes the customer's name and signature, prints the receipt (the count of each product code) on the
/// Bluetooth printer, and syncs; the server keeps the audit with its receipt and the surprise find is then held by the
/// customer.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class AuditTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        preferences.PreferredScanMethod = "camera";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        preferences.SetReceiptPrinterAsync(null).Wait();
        server.Dispose();
    }

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    [Theory]
    [InlineData(CustomerAuditModes.Offline)]
    [InlineData(CustomerAuditModes.Online)]
    public void ACustomerAuditReachesTheServerWithItsFindsAndSignature(CustomerAuditModes mode)
    {
        server.Api.Store.DeviceConfig.CustomerAuditMode = mode;
        server.Api.Store.DeviceConfig.CustomerAuditOnlineSignatureFeature = FeatureTristateOptions.Required;
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;

        Assert.True(app.TapAction("Customer Audit"));
        Assert.True(app.Tap("searchable_list_items", 1));
        Next();
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Tap("edit_audit_holders_add"));
        Assert.True(app.Tap("searchable_list_items", 1));
        Assert.True(app.Menu("Done"));
        Next();
        Assert.True(app.Scan("B2"));
        Assert.True(app.Scan("A1"));
        Assert.True(app.Scan("ZZ5"));
        Assert.Contains("1. OX20 | Oxygen 20 l | 2 | " + LocalizableStrings.NoMissingAssetsMessage, app.Screen);
        Assert.True(app.Tap("audit_enter_assets_lines", 1));
        Assert.Contains("2. B2 | S-B2", app.Screen);
        Assert.True(app.Menu("Done"));
        Next();
        Assert.Equal(mode == CustomerAuditModes.Online, app.Screen.Contains(LocalizableStrings.InFallbackCustomerAuditModeWarning));
        app.Type("customer_audit_name", "Spring count");
        Next();
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        app.Type("audit_signature_signers_name", "Ann Smith");
        Assert.True(app.Tap("signature_text"));
        Assert.True(app.Sign("collect_signature_pad"));
        Assert.True(app.Menu("Done"));
        Next();
        app.ChooseReceiptPrinter();
        var receipt = app.Print("publish_receipt_print");
        Assert.All(new[] { "Acme Welding (C40)", "             1", "OX20         2", "Signer name: Ann Smith" }, row => Assert.Contains($"^FD{row}^FS", receipt));
        Next();
        Assert.True(app.Tap("home_sync_button"));
        app.Wait();

        var audit = Assert.Single(server.Api.Received<CreateCustomerAuditRecord>());
        Assert.Equal(("Spring count", 40, true), (audit.AuditName, audit.ParentHolderId, audit.AuditAllDepartments));
        Assert.Equal(["A1", "B2", "ZZ5"], audit.Assets.Tagged.Select(a => a.Tag.Value).Order());
        Assert.Contains("OX20         2", audit.FormattedPrintContent);
        Assert.Equal("Ann Smith", audit.Signature.SignersName);
        Assert.NotEmpty(audit.Signature.Image);
        Assert.Equal(40, server.Api.Store.Assets.Single(a => a.TrackNum == "A1").HolderId);
    }
}
