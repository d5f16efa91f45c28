/*
 * Handles Firebase data messages while the app process runs. First it lets NotificationDataHandler
 * store any custom payload through the preferences manager. Then it parses the channel and
 * localised title and body, and posts a local notification only when both texts resolve. For the
 * two stay-on pickup-request channels it also asks a visible HomeActivity to check for pushed
 * orders.
 */
using Android.App;
using AndroidX.Core.App;
using Firebase.Messaging;
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseReceiveMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            HandleMessage(message);
        }

        private void HandleMessage(RemoteMessage message)
        {
            // Messages without data are ignored entirely, so no payload handling and no
            // notification happen.
            if (message?.Data is null)
            {
                return;
            }

            var preferencesManager = IoC.Resolve<IPreferencesManager>();
            var notificationService = new AndroidLocalNotificationProvider();

            var notificationDataHandler = new NotificationDataHandler(preferencesManager);
            // The custom payload is handled before display and regardless of whether a
            // notification is later shown.
            notificationDataHandler.HandleCustomPayload(message.Data);

            var dataParser = new NotificationDataParser(message.Data);

            TransientNotificationChannels channel = dataParser.ParseNotificationChannel();

            var title = dataParser.ParseText("TitleLocalizationKey", "TitleFallback");
            var body = dataParser.ParseText("BodyLocalizationKey", "BodyFallback");

            if (title.HasValue() && body.HasValue())
            {
                notificationService.Notify(title, body, channel);
            }

            // The order check runs only when the current activity is a HomeActivity, and does
            // nothing if that activity has no callback set.
            if (channel.In(TransientNotificationChannels.StayOnOwnerPickupRequestSent, TransientNotificationChannels.StayOnRemotePickupRequestSent) &&
                Platform.CurrentActivity is HomeActivity currentActivity)
            {
                currentActivity.CheckForPushedOrders?.Invoke();
            }
        }
    }
}
