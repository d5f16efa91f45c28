// Stand-in for the Android system services the app posts work to: AlarmManager, PendingIntent,
// NotificationManager, NotificationChannel and Service. The host has no alarm clock and no
// notification shade: alarms never fire and notifications are shown nowhere.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public partial class AlarmManager : Java.Lang.Object
    {
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
        }

        public void Cancel(PendingIntent operation)
        {
        }
    }

    public enum AlarmType
    {
        ElapsedRealtime = 3,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
    }

    /// <summary>
    /// An intent to be sent later for the app.
    /// </summary>
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private PendingIntent()
        {
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
        }

        public void Cancel(int id)
        {
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }
    }

    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
        High = 4,
    }

    /// <summary>
    /// A notification, as NotificationCompat.Builder made it.
    /// </summary>
    public partial class Notification : Java.Lang.Object
    {
    }

    /// <summary>
    /// Stand-in for Android.App.Service: an app component that does work away from the screens.
    /// </summary>
    public abstract partial class Service : ContextWrapper
    {
        protected Service()
            : base(null)
        {
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
