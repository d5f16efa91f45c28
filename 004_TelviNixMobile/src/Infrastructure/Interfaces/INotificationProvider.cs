/*
 * Shows and dismisses notifications, with separate calls for persistent ones and an optional
 * app-icon badge number.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public interface INotificationProvider
    {
        void Notify(string title, string message, int? appIconBadgeNumber = null);

        void Dismiss();

        void NotifyPersistent(string title, string message, int? appIconBadgeNumber = null);

        void DismissPersistent();
    }
}
