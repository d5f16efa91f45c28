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
/// order first (and gives a reason for each line that differs from the order), and adds lines, a service at its
/// price, a complaint and the common carrier on its entry step; the signature given on a screen
/// after the handover; a delivery signed later is signed with others at once and their receipts printed; a recent delivery is
/// looked at again; payments taken with a delivery are handed in, with their receipt printed.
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
    /// cylinders taken back) on the trip's first order, takes the payments (none by default), up to the handover (where the
    /// seed's signature may be given later, unless the test requires it).
    /// </summary>
    private void DeliverToAcme(string[] takeBack, FeatureTristateOptions? signature = null, bool addRegulators = false, Action takePayments = null)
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
        takePayments?.Invoke();
        app.Tap("bottom_action_bar_right");
    }

    /// <summary>Adds a payment of the method (row 1 cash, 2 check) and amount; Done stays disabled on a zero amount.</summary>
    private void AddPayment(int method, string amount, string checkNumber = null, string notes = null)
    {
        app.Tap("enter_payments_add");
        app.Tap("payment_details_method");
        app.Tap("searchable_list_items", method);
        app.Type("unit_price_value", amount);
        if (checkNumber != null)
        {
            app.Type("payment_details_check_number", checkNumber);
            app.Type("payment_details_notes", notes);
        }

        app.Menu("Done");
    }

    /// <summary>Adds a line to a paperless delivery's order: the product found by its name, with the default billing code.</summary>
    private void AddLineItem(string product)
    {
        app.Menu("Add line item");
        app.Type("searchable_list_search", product);
        app.Wait();
        app.Tap("searchable_list_items", 1);
        app.Menu("Next");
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

    /// <summary>
    /// With electronic guide numbers, a guide number is requested for the cylinders taken back (the one that A1's
    /// shipment does not cover) and awaited before the handover; the driver adds a contingency number too.
    /// </summary>
    [Fact]
    public void TheCylindersTakenBackGetAGuideNumberOnTheReceiptAndTheRecord()
    {
        server.Api.Store.DeviceConfig.IsUsingElectronicGuideNumbers = true;
        DeliverToAcme(["B2", "ZZ7"]);
        Assert.True(app.Tap("request_guide_number_button"));
        var number = Assert.Single(server.Api.Store.GuideNumbers).Number;
        Assert.Contains($"[await_guide_number_result] Return guide number: {number}", app.Screen);
        app.Tap("await_guide_number_contingency");
        app.Type("enter_text_value", "C-77");
        app.Tap("enter_text_done");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        var receipt = Print("publish_receipt_print");
        Assert.All(new[] { $"Return guide number: {number}", "Contingency number: C-77" }, text => Assert.Contains(text, receipt));
        app.Tap("bottom_action_bar_right");
        Sync();

        var entries = Assert.Single(server.Api.Received<Delivery>()).DynamicFormEntries;
        Assert.Equal([number, "C-77"], new[] { 5000027, 5000028 }.Select(id => entries.Single(e => e.FieldTId == id).Value.Text));
    }

    /// <summary>The company's cylinder taken back travels under the guide number of A1 shipped: none is requested.</summary>
    [Fact]
    public void NoGuideNumberIsRequestedForACylinderTakenBackThatTheShipmentCovers()
    {
        server.Api.Store.DeviceConfig.IsUsingElectronicGuideNumbers = true;
        DeliverToAcme(["B2"]);

        Assert.StartsWith("== DeliveryConfirmActivity", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Assert.Empty(server.Api.Store.GuideNumbers);
    }

    /// <summary>
    /// The paperless entry step classifies each cylinder as it is scanned: A1 (OX20) goes on line 1 under its
    /// owner flag, C3 (AR50) fits no line and stands on a line of its own, the unknown ZZ9 is given line 1 (and
    /// with it OX20) and shipped, and B2, held by the customer, is taken back on line 1. Only the lines that differ
    /// from the order (C3's and the regulator not delivered) need a difference reason before Next; the record
    /// carries the line numbers, owner flags and reasons.
    /// </summary>
    [Fact]
    public void APaperlessDeliveryGoesOutFromTheLocationChosenInTheUserSettings()
    {
        server.Api.Store.DeviceConfig.IsPaperlessDeliveryFeatureEnabled = true;
        // Without payments collected the payments step is passed by.
        server.Api.Store.DeviceConfig.CollectPaymentsOnTaMobile7 = false;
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
        app.Scan("C3");
        app.Scan("ZZ9");
        app.Tap("same_as_last_no");
        app.Tap("line_item_list", 1);
        app.Menu("Next");
        app.Tap("classification_ship");
        app.Scan("B2");
        app.Tap("scan_done");
        Assert.Contains("2. 1: OX20  2  2  Return: 1  1", app.Screen);
        app.Tap("bottom_action_bar_right");
        Assert.DoesNotContain("OX20", app.Screen);
        foreach (var (row, reason) in new[] { (1, 2), (2, 1) })
        {
            Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
            app.Tap("pod_grid_rows", row);
            app.Tap("reason_code_list", reason);
        }

        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal("ORD500", delivery.OrderNumberScannable.Value);
        Assert.Equal(["A1 Delivered 1 R", "C3 Delivered -1 R", "ZZ9 Delivered 1 R", "B2 Returned 1 R"],
            delivery.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Direction} {a.LineNumber:0} {a.BillingCode}"));
        Assert.Equal(["5 4", "20 5"], delivery.DifferenceReasonCodes.Select(r => $"{r.ProductCodeTId ?? r.HardGoodProductCodeTId} {r.ReasonCodeTId}"));
    }

    /// <summary>
    /// On the paperless entry step line 1 takes one OX20 more than the scanned A1 (after more than the not scanned
    /// limit, which the step refuses), a line of two AR50 and the service HYDRO (at 40.00 instead of its 45.00) are
    /// added by product, a complaint is registered for the full B2 taken back, the order's details are looked at and
    /// the common carrier entered: the record carries the not scanned cylinders on their lines, the service item and
    /// its price, and the carrier; the complaint goes as a record of its own.
    /// </summary>
    [Fact]
    public void APaperlessDeliveryTakesLinesAddedAServiceAtItsPriceAComplaintAndTheCarrier()
    {
        server.Api.Store.DeviceConfig.IsPaperlessDeliveryFeatureEnabled = true;
        SignIn();
        app.Menu("User settings");
        app.Tap("user_settings_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        Assert.True(app.TapAction("Deliver"));
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Scan("B2");
        app.Tap("scan_done");
        app.Tap("pod_grid_rows", 1);
        app.Type("quantity_ship", "12");
        app.Menu("Done");
        Assert.Contains("[quantity_warning]", app.Screen);
        app.Type("quantity_ship", "2");
        app.Menu("Done");
        AddLineItem("AR50");
        app.Type("quantity_ship", "2");
        app.Menu("Done");
        AddLineItem("HYDRO");
        app.Tap("service_item_resolution_code");
        app.Tap("searchable_list_items", 1);
        app.Type("unit_price_value", "40");
        app.Menu("Done");
        app.Menu("Complaint (full)");
        app.Tap("complaint_assets_list", 1);
        app.Menu("Next");
        app.Tap("complaint_reasons", 2);
        app.Menu("Save");
        app.Menu("Order details");
        Assert.Contains("[order_details_customer] Customer: Acme Welding", app.Screen);
        app.Menu("Done");
        app.Menu("Common carrier");
        app.Tap("carrier_search");
        app.Tap("searchable_list_items", 1);
        app.Type("carrier_tracking_number", "TRK-77");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        foreach (var row in new[] { 1, 2, 3 })
        {
            app.Tap("pod_grid_rows", row);
            app.Tap("reason_code_list", 1);
        }

        // Past the reasons, the payments, the confirmation and the receipt.
        for (var step = 0; step < 4; step++)
        {
            app.Tap("bottom_action_bar_right");
        }

        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal(["3 1 1 R", "5 2 -1 R"], delivery.Assets.NotScanned.Select(ns => $"{ns.ProductCode.TId} {ns.QuantityDelivered} {ns.LineNumber:0} {ns.BillingCode}"));
        Assert.Equal("30 1", $"{Assert.Single(delivery.ServiceItems).ServiceProductCodeId} {delivery.ServiceItems[0].ResolutionCodeId}");
        var servicePrice = Assert.Single(delivery.ServiceItemLineItemPrices);
        Assert.Equal("40 45", $"{servicePrice.UnitPrice:0} {servicePrice.OriginalUnitPrice:0}");
        Assert.Equal("Fast Freight TRK-77", $"{delivery.CarrierInfo.CarrierName} {delivery.CarrierInfo.CarrierTrackingNumber}");
        var complaint = Assert.Single(server.Api.Received<CreateComplaintRecord>());
        Assert.Equal(118, complaint.ComplaintType.TId);
        Assert.Equal("B2", Assert.Single(complaint.Assets.Tagged).Tag.Value);
        Assert.Equal("7", Assert.Single(complaint.DynamicFormEntries, e => e.FieldTId == 5000129).Value.Text);
    }

    /// <summary>
    /// The device config moves the signature after the handover (where the signature is required): the
    /// confirmation screen no longer asks it, the signature screen after it refuses Next without a name, and the
    /// record carries the signer and the signature given there.
    /// </summary>
    [Fact]
    public void ASignatureAfterTheHandoverReachesTheServer()
    {
        server.Api.Store.DeviceConfig.SignAfterConfirmationScreen = true;
        DeliverToAcme([], FeatureTristateOptions.Required);
        Assert.DoesNotContain("delivery_confirm_signers_name", app.Screen);
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Sign("delivery_signature_signers_name", "Ann Smith");
        app.Tap("bottom_action_bar_right");
        app.Tap("bottom_action_bar_right");
        Sync();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal("Ann Smith", delivery.Signature.SignersName);
        Assert.NotEmpty(delivery.Signature.Image);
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
        var receipt = Print("print_receipts_print");
        Assert.All(new[] { "A1      OX20", "Signer name: Bob Jones" }, text => Assert.Contains(text, receipt));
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
    /// A cash payment and a check (with its number and a note) are taken with the delivery, a third (first with a zero
    /// amount, which Done refuses) is deleted and the cash one edited: the receipt and the delivery's record carry them,
    /// and Recent Payments hands them in with their totals by method.
    /// </summary>
    [Fact]
    public void PaymentsTakenWithADeliveryReachItsRecordAndAreHandedInWithTheirTotals()
    {
        DeliverToAcme([], takePayments: () =>
        {
            AddPayment(1, "25");
            AddPayment(2, "40", "1042", "For May");
            AddPayment(1, "0");
            Assert.Contains("menu: [Done (disabled)]", app.Screen);
            app.Type("unit_price_value", "5");
            app.Menu("Done");
            app.Tap("enter_payments_list", 3);
            app.Tap("context_menu_delete");
            app.Tap("enter_payments_list", 1);
            app.Tap("context_menu_other");
            app.Type("unit_price_value", "30");
            app.Menu("Done");
        });
        Sign("delivery_confirm_signers_name", "Ann Smith");
        app.Tap("bottom_action_bar_right");
        var receipt = Print("publish_receipt_print");
        Assert.All(new[] { "Cash  $30.00", "Check $40.00    1042" }, text => Assert.Contains(text, receipt));
        Assert.DoesNotContain("$5.00", receipt);
        app.Tap("bottom_action_bar_right");
        Sync();

        var payments = Assert.Single(server.Api.Received<Delivery>()).RecordPayments;
        Assert.Equal(new (PaymentTypes, decimal, string, string, string)[] { (PaymentTypes.Cash, 30, "USD", null, null), (PaymentTypes.Check, 40, "USD", "1042", "For May") },
            payments.Select(p => (p.PaymentType, p.Amount, p.Currency, p.CheckNumber, p.PaymentNotes)));

        Assert.True(app.TapAction("Recent Payments"));
        app.Tap("select_list_items", 1);
        app.Tap("select_list_items", 2);
        app.Tap("bottom_action_bar_right");
        Assert.Contains("[payment_totals_cash_total] Cash total: $30.00", app.Screen);
        Assert.Contains("[payment_totals_check_total] Check total: $40.00", app.Screen);
        app.Tap("bottom_action_bar_right");
        var handedInReceipt = Print("publish_receipt_print");
        Assert.All(new[] { "Check $40.00    1042", "CASH  $30.00", "CHECK $40.00", "TOTAL $70.00" }, text => Assert.Contains(text, handedInReceipt));
        app.Tap("bottom_action_bar_right");
        Sync();

        var handedIn = Assert.Single(server.Api.Received<CreateRecentPaymentsRecord>());
        Assert.Equal((30m, 40m), (handedIn.CashTotal, handedIn.CheckTotal));
        Assert.Empty(IoC.Resolve<CompletedPaymentsCache>().Load());
    }
}
