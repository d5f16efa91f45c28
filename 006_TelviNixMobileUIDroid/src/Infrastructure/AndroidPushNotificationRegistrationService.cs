/*
 * Provides the Android half of push registration for the base service, reporting "Android" as the
 * OS and the Firebase messaging token as the push channel. Registering initializes Firebase and
 * caches the token, which PushChannel then returns; unregistering asks Firebase to delete it.
 */
using Firebase.Messaging;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidPushNotificationRegistrationService : BasePushNotificationRegistrationService
{
    /// <summary>
    /// Written only by RegisterForPushNotifications, so it is null until a registration has fetched
    /// a token.
    /// </summary>
    string firebaseToken;

    public AndroidPushNotificationRegistrationService(
        IPreferencesManager preferencesManager,
        ICapabilities capabilities,
        ILogger logger,
        IEventTracker eventTracker,
        INetworkStatusProvider networkStatusProvider)
        : base(preferencesManager,
              capabilities,
              logger,
              eventTracker,
              networkStatusProvider)
    {
    }

    protected override string DeviceOsName => "Android";

    /// <summary>
    /// Unique id
    /// </summary>
    protected override string PushChannel => firebaseToken;

    protected override async Task RegisterForPushNotifications(Func<Task> onRegisterSuccess)
    {
        var app = Firebase.FirebaseApp.InitializeApp(Android.App.Application.Context);

        // With no app returned, no token is requested and the cached value stays as it was.
        if (app != null)
        {
            var token = await FirebaseMessaging.Instance.GetToken().ToAwaitableTask();
            firebaseToken = token.ToString();
        }
    }

    protected override async Task UnregisterForPushNotifications()
    {
        if (FirebaseMessaging.Instance != null)
        {
            try
            {
                // Any exception from deleting the token is caught and dropped, so unregistering
                // finishes without throwing.
                await FirebaseMessaging.Instance.DeleteToken().ToAwaitableTask();
            }
            catch
            {
            }
        }
    }
}
