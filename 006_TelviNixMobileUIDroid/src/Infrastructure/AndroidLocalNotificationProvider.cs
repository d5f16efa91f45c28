using Android.App;
using Android.Content;
using AndroidX.Core.App;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Receivers;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Posts the app's notifications, one channel per notification kind; the channel's number is the
    /// notification id, so a new notification of a kind replaces the one showing. Transient
    /// notifications can be dismissed from their dismiss action; persistent ones stay until dismissed
    /// by the app.
    /// </summary>
    public class AndroidLocalNotificationProvider : ILocalNotificationProvider
    {
        private static Context Context => Application.Context;

        private static NotificationManager NotificationManager => (NotificationManager)Context.GetSystemService(Context.NotificationService);

        public void Notify(string title, string message, TransientNotificationChannels notificationChannel)
        {
            var id = (int)notificationChannel;
            var builder = CreateBuilder(id, notificationChannel.ToString(), title, message)
                .SetAutoCancel(true);

            // The dismiss action reaches NotificationReceiver with this notification's id.
            var dismissIntent = new Intent(Context, typeof(NotificationReceiver));
            dismissIntent.PutExtra("notificationId", id);
            dismissIntent.PutExtra("notificationAction", NotificationActions.Dismiss);
            builder.AddAction(Resource.Drawable.ic_cancel, Localization.LocalizableStrings.NotificationDismissAction,
                PendingIntent.GetBroadcast(Context, id, dismissIntent, PendingIntentFlags.Immutable));

            NotificationManager.Notify(id, builder.Build());
        }

        public void Dismiss(TransientNotificationChannels notificationChannel) => NotificationManager.Cancel((int)notificationChannel);

        public void NotifyPersistent(string title, string message, PersistNotificationChannels notificationChannel, int? appIconBadgeNumber)
        {
            var id = (int)notificationChannel;
            var builder = CreateBuilder(id, notificationChannel.ToString(), title, message)
                .SetOngoing(true);
            NotificationManager.Notify(id, builder.Build());
        }

        public void DismissPersistent(PersistNotificationChannels notificationChannel) => NotificationManager.Cancel((int)notificationChannel);

        /// <summary>
        /// Makes sure the channel exists and starts a notification that opens the app when tapped.
        /// </summary>
        private static NotificationCompat.Builder CreateBuilder(int id, string channelName, string title, string message)
        {
            if (AndroidSupportProvider.SupportsNotificationChannels)
            {
                NotificationManager.CreateNotificationChannel(new NotificationChannel(id.ToString(), channelName, NotificationImportance.Default));
            }

            var launch = new Intent(Context, typeof(SplashActivity));
            launch.AddFlags(ActivityFlags.NewTask);

            return new NotificationCompat.Builder(Context, id.ToString())
                .SetSmallIcon(Resource.Drawable.notification_icon)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetTicker(message)
                .SetContentIntent(PendingIntent.GetActivity(Context, id, launch, PendingIntentFlags.Immutable));
        }
    }
}
