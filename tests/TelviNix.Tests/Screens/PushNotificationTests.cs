using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of the push messages that reach the device (FirebaseReceiveMessagingService): a pushed order is
/// kept and shown as a notification, which its dismiss action takes away (NotificationReceiver); a
/// pickup request brings the home screen's live data up to date.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PushNotificationTests(AndroidApp app, AppServer server) : IDisposable
{
    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        Preferences.PushedOrder = null;
    }

    [Fact]
    public void APushedOrderIsKeptAndShownUntilDismissed()
    {
        app.SignIn(server);

        Assert.True(app.Push(new Dictionary<string, string>
        {
            ["MessageType"] = "Orders",
            ["Order"] = """{"OrderNumber":"SO-7","DeliverTo":"Acme Welding","TruckId":2}""",
            ["TitleFallback"] = "New order",
            ["BodyFallback"] = "Deliver SO-7 to Acme Welding"
        }));

        Assert.Contains($"notification: New order: Deliver SO-7 to Acme Welding [{LocalizableStrings.NotificationDismissAction}]", app.Screen);
        Assert.Equal(("SO-7", 2), (Preferences.PushedOrder.OrderNumber, Preferences.PushedOrder.TruckId));
        Assert.True(app.Notification(LocalizableStrings.NotificationDismissAction));
        Assert.DoesNotContain("notification: New order", app.Screen);
    }

    [Fact]
    public void APickupRequestOnTheHomeScreenUpdatesTheLiveData()
    {
        app.SignIn(server);
        Assert.StartsWith("== HomeActivity", app.Screen);

        app.Push(new Dictionary<string, string> { ["MessageType"] = "StayOnOwnerPickupRequestSent" });

        Assert.Contains($"toast: {LocalizableStrings.UpdateDatabaseSuccessMessage}", app.Screen);
    }
}
