using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of push notifications: signed in, the device registers with the notification hub whose settings
/// the server hands out; of the push messages that reach the device (FirebaseReceiveMessagingService): a
/// pushed order is kept and shown as a notification, which its dismiss action takes away
/// (NotificationReceiver); a pickup request brings the home screen's live data up to date.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PushNotificationTests(AndroidApp app, AppServer server) : IDisposable
{
    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        Preferences.PushedOrder = null;
        Preferences.SetSecretModeEnabledAsync(false).Wait();
    }

    [Fact]
    public void SignedInTheDeviceIsRegisteredWithTheNotificationHub()
    {
        app.SignIn(server);
        app.Menu("Settings");
        for (var tap = 0; tap < 10; tap++)
        {
            app.Tap("settings_version");
        }

        app.LongPress();
        app.Dialog("Show Push Notification Installation ID");

        var installation = server.Api.Store.Installations.Single(i => i.InstallationId == Preferences.AzureNotificationHubInstallationId);
        Assert.Contains($"dialog: Push Notification Installation ID: {installation.InstallationId} [", app.Screen);
        Assert.Contains($"UserId:{server.Api.Store.Users.Single(u => u.UserName == "jo").Id}", installation.Tags);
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
