/*
 * Handles notification action broadcasts: it reads the id and action extras, ignores ids that are
 * not TransientNotificationChannels values, and forwards dismiss actions to the local notification
 * provider.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Receivers;

[BroadcastReceiver]
public class NotificationReceiver : BroadcastReceiver
{
    public override void OnReceive(Context? context, Intent? intent)
    {
        // A missing id extra defaults to 0, which passes the check below only if 0 is a defined
        // channel.
        var notificationId = intent.GetIntExtra("notificationId", 0);
        var action = intent.GetStringExtra("notificationAction");

        if (this.IsUnknownNotificationChannel(notificationId))
        {
            return;
        }

        if (action == NotificationActions.Dismiss)
        {
            this.Dismiss(notificationId);
        }
    }

    private void Dismiss(int notificationId)
    {
        var localNotificationProvider = IoC.Resolve<ILocalNotificationProvider>();

        localNotificationProvider.Dismiss((TransientNotificationChannels)notificationId);
    }

    /// <summary>
    /// This check makes the cast in Dismiss always land on a defined channel.
    /// </summary>
    private bool IsUnknownNotificationChannel(int notificationId) =>
        !Enum.IsDefined(typeof(TransientNotificationChannels), notificationId);
}
