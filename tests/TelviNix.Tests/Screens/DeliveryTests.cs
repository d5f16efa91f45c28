using System.Text;
using Android.Bluetooth;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of a delivery, from the home screen through the real screens to what the server keeps: the driver
/// delivers to a customer (scans the full cylinder shipped and the empty taken back first, as the seed's handoff
/// sequence asks, adds regulators by product, chooses the trip's order, takes the customer's name and signature,
/// prints the receipt on the Bluetooth printer chosen in the drawer and e-mails it); a paperless delivery chooses the
/// order first; a delivery signed later is signed with others at once and their receipts printed; a recent delivery is
/// looked at again; recent payments are handed in.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class DeliveryTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        IoC.Resolve<IPreferencesManager>().SetReceiptPrinterAsync(null).Wait();
        server.Dispose();
    }

    /// <summary>
    /// Signs in, chooses the truck and the Bluetooth printer in range (a Zebra) in the drawer and delivers A1 (with the
    /// cylinders taken back) on the trip's first order, up to the handover (where the seed's signature may be given
    /// later, unless the test requires it).
    /// </summary>
    private void DeliverToAcme(string[] takeBack, FeatureTristateOptions? signature = null, bool addRegulators = false)
    {
        if (signature.HasValue)
        {
            server.Api.Store.DeviceConfig.HandoffSignatureFeature = signature.Value;
        }

        SignIn();
        app.Tap("drawer_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        app.Menu("Receipt printer");
        app.Tap("layoutPrimary");
        app.Menu("Done");
        app.Tap("searchable_list_items", 2);
        app.Menu("Done");
        app.Back();
        Assert.True(app.TapAction("Deliver"));
        app.Scan("A1");
        if (takeBack.Length > 0)
        {
            app.Tap("delivery_scan_return");
        }

        foreach (var tag in takeBack)
        {
            app.Scan(tag);
        }

        app.Menu("Done");
        if (addRegulators)
        {
            app.Tap("delivery_list_add_product");
            app.Tap("searchable_list_items", 8);
            app.Menu("Next");
            app.Type("load_quantity_ship", "3");
            app.Menu("Done");
        }

        app.Tap("bottom_action_bar_right");
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
    }

    /// <summary>Signs in; the app opens its camera scan screen on a delivery's empty list (no hardware scanner preferred).</summary>
    private void SignIn()
    {
        app.SignIn(server);
        IoC.Resolve<IPreferencesManager>().PreferredScanMethod = PreferredScanMethods.Camera;
    }

    private void Sign(string nameField, string name)
    {
        app.Type(nameField, name);
        app.Tap("signature_text");
        app.Sign("collect_signature_pad");
        app.Menu("Done");
    }

    /// <summary>Taps the print button; returns what the Bluetooth printer received.</summary>
    private string Print(string button)
    {
        var printed = BluetoothPrinterStandIn.Received.Length;
        Assert.True(app.Tap(button));
        return Encoding.ASCII.GetString(BluetoothPrinterStandIn.Received[printed..]);
    }

    private void Sync()
    {
        app.Tap("home_sync_button");
        app.Wait();
    }

    /// <summary>ZZ7, which the server does not know, is taken back too: its receipt lists it (with no product code), it is a new cylinder on the truck, and the record is sent once.</summary>
    [Fact]
    public void AScanAssetsFirstDeliveryReachesTheServerAndLeavesTheCylinderWithTheCustomer()
    {
        server.Api.Store.DeviceConfig.AllowEmailingDeliveryReceiptCopies = true;
        DeliverToAcme(["B2", "ZZ7"], FeatureTristateOptions.Required, addRegulators: true);
        Assert.Contains("[delivery_confirm_ship] Ship: 4", app.Screen);
        app.Type("delivery_confirm_signers_name", "Ann Smith");
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Sign("delivery_confirm_signers_name", "Ann Smith");
        app.Tap("bottom_action_bar_right");
        var receipt = Print("publish_receipt_print");
        Assert.All(new[] { "Acme Welding", "A1      OX20", "B2      OX20", "ZZ7", "Signer name: Ann Smith" }, text => Assert.Contains(text, receipt));
        app.Type("publish_receipt_additional_email", "ann@acme.example");
        app.Tap("bottom_action_bar_right");
        Sync();
        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal((40, "ORD500", 2), (delivery.Customer.TId, delivery.OrderNumberScannable.Value, delivery.Truck.TId));
        Assert.Equal(["A1 Delivered", "B2 Returned", "ZZ7 Returned"], delivery.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Direction}"));
        var regulators = Assert.Single(delivery.HardGoods);
        Assert.Equal(("REG", 3m), (regulators.ProductCode.MId, regulators.Quantity));
        Assert.Equal("Ann Smith", delivery.Signature.SignersName);
        Assert.NotEmpty(delivery.Signature.Image);
        Assert.Equal("ann@acme.example", delivery.ReceiptEmailAddress);
        Assert.Contains("A1      OX20", delivery.FormattedPrintContent);
        Assert.Equal(40, server.Api.Store.Assets.Single(a => a.TrackNum == "A1").HolderId);
        Assert.Equal([2, 2], server.Api.Store.Assets.Where(a => a.TrackNum is "B2" or "ZZ7").Select(a => a.LocationId));
    }

    /// <summary>The customer is gone from the server before the sync: it refuses the delivery, and keeps nothing of it.</summary>
    [Fact]
    public void ADeliveryTheServerRefusesChangesNothingThere()
    {
        DeliverToAcme(["B2"]);
        Sign("delivery_confirm_signers_name", "Ann Smith");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        server.Api.Store.Holders.RemoveAll(h => h.Id == 40);
        Sync();

        Assert.Empty(server.Api.Received<Delivery>());
    }

    [Fact]
    public void APaperlessDeliveryGoesOutFromTheLocationChosenInTheUserSettings()
    {
        server.Api.Store.DeviceConfig.IsPaperlessDeliveryFeatureEnabled = true;
        SignIn();
        app.Menu("User settings");
        app.Tap("user_settings_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        Assert.True(app.TapAction("Deliver"));
        Assert.Contains("[select_order_location] Location: Main Branch", app.Screen);
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Tap("delivery_scan_return");
        app.Scan("B2");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal("ORD500", delivery.OrderNumberScannable.Value);
        Assert.Equal(["A1 Delivered", "B2 Returned"], delivery.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Direction}"));
    }

    [Fact]
    public void ADeliverySignedLaterIsSignedWithTheOthersAndOnlyThenReachesTheServer()
    {
        DeliverToAcme([]);
        app.Tap("delivery_confirm_sign_later");
        app.Tap("bottom_action_bar_right");
        Assert.Contains($"[publish_receipt_print] {LocalizableStrings.PrintReceiptButton} (disabled)", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        Assert.True(app.Dialog(LocalizableStrings.Continue));
        app.Wait();
        Assert.Empty(server.Api.Received<Delivery>());

        Assert.True(app.TapAction("Sign Multiple Records"));
        app.Tap("select_deliveries_list", 1);
        app.Tap("bottom_action_bar_right");
        Sign("unsigned_records_signers_name", "Bob Jones");
        app.Tap("bottom_action_bar_right");
        Assert.Contains("A1      OX20", Print("print_receipts_print"));
        app.Tap("bottom_action_bar_right");
        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal(("ORD500", "Bob Jones"), (delivery.OrderNumberScannable.Value, delivery.Signature.SignersName));
        Assert.NotEmpty(delivery.Signature.Image);
    }

    [Fact]
    public void ARecentDeliveryIsLookedAtAgain()
    {
        DeliverToAcme(["B2"]);
        Sign("delivery_confirm_signers_name", "Ann Smith");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");

        Assert.True(app.TapAction("Recent Deliveries"));
        app.Tap("select_deliveries_list", 1);
        app.Tap("bottom_action_bar_right");

        var screen = app.Screen;
        Assert.StartsWith("== ReviewStandardDeliveryActivity", screen);
        Assert.Contains("ORD500", screen);
        Assert.Contains($"[review_delivery_return] {LocalizableStrings.ModeReturn}: 1", screen);
        app.Tap("bottom_action_bar_right");
        Assert.StartsWith("== HomeActivity", app.Screen);
    }

    /// <summary>
    /// No screen enters a payment on a delivery (IEnterPaymentsAdapter has no controller), so the payment is put
    /// in the device's cache of completed payments, as a delivery with a payment leaves it.
    /// </summary>
    [Fact]
    public void RecentPaymentsAreHandedInWithTheirTotals()
    {
        SignIn();
        var preferences = IoC.Resolve<IPreferencesManager>();
        IoC.Resolve<CompletedPaymentsCache>().Add(new CompletedPayment
        {
            PaymentMethod = PaymentMethod.Cash, MonetaryAmount = new MonetaryAmount { Value = 25m }, OrderNumber = "ORD500", HolderName = "Acme",
            UserId = preferences.AuthenticationSession.UserId, BaseServerUrl = preferences.ServerConfig.BaseUrl, Finished = DateTime.UtcNow,
        });

        Assert.True(app.TapAction("Recent Payments"));
        app.Tap("select_list_items", 1);
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[payment_totals_cash_total] Cash total: 25.00", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Sync();

        Assert.Equal(25, Assert.Single(server.Api.Received<CreateRecentPaymentsRecord>()).CashTotal);
        Assert.Empty(IoC.Resolve<CompletedPaymentsCache>().Load());
    }
}
