// Stand-in for the Android system services the app posts work to: AlarmManager, PendingIntent,
// NotificationManager, NotificationChannel and Service. An alarm sends its PendingIntent when its time
// comes on the device's clock (ActivityThread.PassTime); the notifications showing are kept, and the
// host prints them with their actions, which the user can press.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public partial class AlarmManager : Java.Lang.Object
    {
        /// <summary>
        /// The alarm goes off at triggerAtMillis of SystemClock.ElapsedRealtime, then every interval;
        /// it replaces an alarm set with an equal PendingIntent.
        /// </summary>
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            ActivityThread.Schedule(operation, triggerAtMillis, intervalMillis, operation.Send);

        public void Cancel(PendingIntent operation) => ActivityThread.Unschedule(operation);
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
    /// An intent to be sent later for the app: it starts an activity or is broadcast. Two are equal
    /// when they do the same with the same request code and an intent for the same action and
    /// component, as the system compares them.
    /// </summary>
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private readonly bool broadcast;
        private readonly int requestCode;
        private readonly Intent intent;

        private PendingIntent(bool broadcast, int requestCode, Intent intent)
        {
            this.broadcast = broadcast;
            this.requestCode = requestCode;
            this.intent = new Intent(intent);
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(false, requestCode, intent);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(true, requestCode, intent);

        public void Send()
        {
            if (broadcast)
            {
                ActivityThread.SendBroadcast(intent);
            }
            else
            {
                Post(() => Application.Context.StartActivity(new Intent(intent)));
            }
        }

        private static void Post(Action action) => ActivityThread.Post(action);

        public override bool Equals(object obj) => obj is PendingIntent other && other.broadcast == broadcast && other.requestCode == requestCode
            && other.intent.Action == intent.Action && other.intent.ComponentType == intent.ComponentType;

        public override int GetHashCode() => HashCode.Combine(broadcast, requestCode, intent.Action, intent.ComponentType);
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        private static readonly Dictionary<int, Notification> Showing = new Dictionary<int, Notification>();

        /// <summary>
        /// The notifications showing, in the order they were posted.
        /// </summary>
        internal static IReadOnlyList<Notification> Notifications
        {
            get
            {
                lock (Showing)
                {
                    return Showing.Values.ToList();
                }
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (Showing)
            {
                Showing.Remove(id);
                Showing[id] = notification;
            }
        }

        public void Cancel(int id)
        {
            lock (Showing)
            {
                Showing.Remove(id);
            }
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
    /// A notification, as NotificationCompat.Builder made it: its title, text and actions.
    /// </summary>
    public partial class Notification : Java.Lang.Object
    {
        internal string Title { get; set; }

        internal string Text { get; set; }

        internal List<(string Title, PendingIntent Intent)> Actions { get; } = new List<(string, PendingIntent)>();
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
