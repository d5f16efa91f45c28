// Stand-in for the Android system services the app posts work to: AlarmManager (alarms are kept and
// can be read back; the host fires none by itself), PendingIntent, NotificationManager (posted
// notifications are kept by id until cancelled), NotificationChannel and Service.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public partial class AlarmManager : Java.Lang.Object
    {
        private readonly Dictionary<PendingIntent, (AlarmType type, long triggerAtMillis, long intervalMillis)> alarms =
            new Dictionary<PendingIntent, (AlarmType, long, long)>();

        public IReadOnlyDictionary<PendingIntent, (AlarmType type, long triggerAtMillis, long intervalMillis)> Alarms => alarms;

        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            alarms[operation] = (type, triggerAtMillis, intervalMillis);

        public void Cancel(PendingIntent operation) => alarms.Remove(operation);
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
    /// An intent to be sent later for the app. As on Android, two pending intents of the same kind
    /// and request code for equal intents (same action, target and data) are the same one.
    /// </summary>
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private static readonly List<PendingIntent> Existing = new List<PendingIntent>();

        private PendingIntent(Context context, string kind, int requestCode, Intent intent)
        {
            Context = context;
            Kind = kind;
            RequestCode = requestCode;
            Intent = intent;
        }

        internal Context Context { get; }

        internal string Kind { get; }

        public int RequestCode { get; }

        public Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(context, "activity", requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(context, "broadcast", requestCode, intent, flags);

        private static PendingIntent Get(Context context, string kind, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (Existing)
            {
                var existing = Existing.FirstOrDefault(p => p.Kind == kind && p.RequestCode == requestCode &&
                    p.Intent.Action == intent.Action && p.Intent.ComponentType == intent.ComponentType && p.Intent.Data?.ToString() == intent.Data?.ToString());
                if (existing != null)
                {
                    if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                    {
                        existing.Intent = new Intent(intent);
                    }

                    return existing;
                }

                var created = new PendingIntent(context, kind, requestCode, new Intent(intent));
                Existing.Add(created);
                return created;
            }
        }

        /// <summary>
        /// Carries out the intent: starts the activity or sends the broadcast.
        /// </summary>
        public void Send()
        {
            var intent = new Intent(Intent);
            if (Kind == "activity")
            {
                Context.StartActivity(intent);
            }
            else if (intent.ComponentType != null && typeof(BroadcastReceiver).IsAssignableFrom(intent.ComponentType))
            {
                var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.ComponentType);
                ActivityThread.Post(() => receiver.OnReceive(Context, intent));
            }
            else
            {
                Context.SendBroadcast(intent);
            }
        }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> posted = new Dictionary<int, Notification>();
        private readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        /// <summary>
        /// The notifications showing, by id.
        /// </summary>
        public IReadOnlyDictionary<int, Notification> Posted => posted;

        public IReadOnlyDictionary<string, NotificationChannel> Channels => channels;

        public void Notify(int id, Notification notification) => posted[id] = notification;

        public void Cancel(int id) => posted.Remove(id);

        public void CreateNotificationChannel(NotificationChannel channel) => channels[channel.Id] = channel;
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }
    }

    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
        High = 4,
    }

    /// <summary>
    /// A posted notification, as NotificationCompat.Builder made it.
    /// </summary>
    public partial class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Ticker { get; set; }
        public int SmallIcon { get; set; }
        public bool AutoCancel { get; set; }
        public bool Ongoing { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public IList<(int icon, string title, PendingIntent intent)> Actions { get; } = new List<(int, string, PendingIntent)>();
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
