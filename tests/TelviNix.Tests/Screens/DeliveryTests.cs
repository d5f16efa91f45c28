using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the driver delivers to a customer from the home screen through the real screens: scans the full
/// cylinder shipped and the empty taken back, chooses the trip's order, takes the customer's name and
/// signature, e-mails the receipt, and syncs; the server keeps the delivery and the cylinder is then held by
/// the customer.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class DeliveryTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void AStandardDeliveryReachesTheServerAndLeavesTheCylinderWithTheCustomer()
    {
        server.Api.Store.DeviceConfig.HandoffSignatureFeature = FeatureTristateOptions.Required;
        server.Api.Store.DeviceConfig.AllowEmailingDeliveryReceiptCopies = true;
        app.SignIn(server);

        Assert.True(app.TapAction("Deliver"));
        app.Scan("A1");
        app.Tap("delivery_scan_return");
        app.Scan("B2");
        app.Menu("Done");
        Assert.Contains("[delivery_list_return_total] Return: 1", app.Screen);
        app.Tap("bottom_action_bar_right");
        app.Tap("select_order_orders", 1);
        app.Tap("bottom_action_bar_right");
        app.Type("delivery_confirm_signers_name", "Ann Smith");
        app.Tap("signature_text");
        app.Sign("collect_signature_pad");
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Type("publish_receipt_additional_email", "ann@acme.example");
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
        app.Wait();

        var delivery = Assert.Single(server.Api.Received<Delivery>());
        Assert.Equal((40, "ORD500"), (delivery.Customer.TId, delivery.OrderNumberScannable.Value));
        Assert.Equal(["A1 Delivered", "B2 Returned"], delivery.Assets.Tagged.Select(a => $"{a.Tag.Value} {a.Direction}"));
        Assert.Equal("Ann Smith", delivery.Signature.SignersName);
        Assert.NotEmpty(delivery.Signature.Image);
        Assert.Equal("ann@acme.example", delivery.ReceiptEmailAddress);
        Assert.Equal(40, server.Api.Store.Assets.Single(a => a.TrackNum == "A1").HolderId);
    }
}
