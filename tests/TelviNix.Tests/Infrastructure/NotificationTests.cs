using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Push notifications received by the device (NotificationDataHandler, NotificationDataParser).
/// </summary>
[Collection(AppHostCollection.Name)]
public class NotificationTests
{
    private const string Order = """{ "OrderNumber": "SO-9", "TripNumber": "T-4", "DeliverTo": "Acme", "Address": "1 Main St", "TruckId": 55 }""";

    private readonly AppHost host;

    public NotificationTests(AppHost host)
    {
        this.host = host;
        host.Reset();
    }

    [Theory]
    [InlineData("UrgentOrders", "UrgentOrder", true)]
    [InlineData("Orders", "Order", false)]
    public void A_pushed_order_is_kept_for_the_home_screen_by_its_channel(string messageType, string key, bool urgent)
    {
        new NotificationDataHandler(host.Preferences).HandleCustomPayload(new Dictionary<string, string> { ["MessageType"] = messageType, [key] = Order });

        var kept = urgent ? host.Preferences.UrgentOrder : host.Preferences.PushedOrder;
        Assert.Equal(("SO-9", 55), (kept.OrderNumber, kept.TruckId));
        Assert.Null(urgent ? host.Preferences.PushedOrder : host.Preferences.UrgentOrder);
    }

    [Theory]
    [InlineData("Announcements")]
    [InlineData("urgentorders")]
    [InlineData(null)]
    public void Other_channels_store_no_order(string messageType)
    {
        new NotificationDataHandler(host.Preferences).HandleCustomPayload(new Dictionary<string, string> { ["MessageType"] = messageType, ["UrgentOrder"] = Order });

        Assert.Null(host.Preferences.UrgentOrder);
    }

    [Fact]
    public void The_orders_fields_are_available_to_the_notification_text()
    {
        var data = new Dictionary<string, string> { ["MessageType"] = "Orders", ["Order"] = Order };

        var parser = new NotificationDataParser(data);

        Assert.Equal(TransientNotificationChannels.Orders, parser.ParseNotificationChannel());
        Assert.Equal(("SO-9", "T-4", "55"), (parser.ParseData("OrderNumber"), parser.ParseData("TripNumber"), parser.ParseData("TruckId")));
    }

    [Theory]
    [InlineData("Cash", "Cash")]
    [InlineData("NoSuchResource", "fallback")]
    [InlineData(null, "fallback")]
    [InlineData("X0OfX1", "fallback")]
    public void A_notification_text_is_the_localized_resource_or_else_the_fallback(string resourceKey, string expected)
    {
        var data = new Dictionary<string, string> { ["TitleFallback"] = "fallback" };
        if (resourceKey != null) data["TitleLocalizationKey"] = resourceKey;

        Assert.Equal(expected, new NotificationDataParser(data).ParseText("TitleLocalizationKey", "TitleFallback"));
    }

    [Fact]
    public void The_resources_placeholders_are_filled_from_the_payload()
    {
        var data = new Dictionary<string, string> { ["TitleLocalizationKey"] = "X0OfX1", ["0"] = "2", ["1"] = "5" };

        Assert.Equal("2 of 5", new NotificationDataParser(data).ParseText("TitleLocalizationKey", "TitleFallback"));
    }
}
