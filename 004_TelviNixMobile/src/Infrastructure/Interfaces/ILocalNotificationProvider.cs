/*
 * Local notifications come in two kinds. Transient ones are keyed by
 * TransientNotificationChannels, and persistent ones are keyed by PersistNotificationChannels and
 * take an optional app icon badge number.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface ILocalNotificationProvider
{
    void Notify(string title, string message, TransientNotificationChannels notificationChannel);
    void Dismiss(TransientNotificationChannels notificationChannel);

    void NotifyPersistent(
        string title,
        string message,
        PersistNotificationChannels notificationChannel,
        int? appIconBadgeNumber);
    void DismissPersistent(PersistNotificationChannels notificationChannel);
}
