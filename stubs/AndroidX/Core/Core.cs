// Stand-in for AndroidX.Core: NotificationCompat's builder, JobIntentService, ContextCompat,
// FileProvider, and the window insets of AndroidX.Core.View and AndroidX.Core.Graphics. The host
// screen has no status bar, navigation bar or cutout, so all insets are zero.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetLights(int argb, int onMs, int offMs) => this;

            public Builder SetTicker(string tickerText) => this;

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder AddAction(int icon, string title, PendingIntent intent)
            {
                notification.Actions.Add((title, intent));
                return this;
            }

            public Notification Build() => notification;
        }
    }

    /// <summary>
    /// A service that handles queued work one intent at a time on a background thread.
    /// </summary>
    public abstract partial class JobIntentService : Service
    {
        protected abstract void OnHandleWork(Intent intent);

        /// <summary>
        /// Queues the work for the service: an instance is made and handles the intent off the
        /// main thread, then is destroyed.
        /// </summary>
        public static void EnqueueWork(Context context, Java.Lang.Class cls, int jobId, Intent work)
        {
            var service = (JobIntentService)Activator.CreateInstance(cls.ManagedType);
            ActivityThread.RunInBackground(() =>
            {
                service.OnCreate();
                service.OnHandleWork(work);
                ActivityThread.Post(service.OnDestroy);
            });
        }
    }
}

namespace AndroidX.Core.Content
{
    public static partial class ContextCompat
    {
        public const int ReceiverExported = 2;

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, null);

        public static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter, int flags) =>
            context.RegisterReceiver(receiver, filter, (ReceiverFlags)flags);
    }

    /// <summary>
    /// Shares the app's files with other apps through content:// URIs of the given authority.
    /// </summary>
    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/root" + file.AbsolutePath);
    }
}

namespace AndroidX.Core.Graphics
{
    public sealed partial class Insets : Java.Lang.Object
    {
        private Insets(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public static Insets None { get; } = new Insets(0, 0, 0, 0);

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}

namespace AndroidX.Core.View
{
    public partial interface IOnApplyWindowInsetsListener
    {
        WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets);
    }

    public partial class WindowInsetsCompat : Java.Lang.Object
    {
        private WindowInsetsCompat()
        {
        }

        public static WindowInsetsCompat Consumed { get; } = new WindowInsetsCompat();

        public AndroidX.Core.Graphics.Insets GetInsets(int typeMask) => AndroidX.Core.Graphics.Insets.None;

        public static partial class Type
        {
            public static int SystemBars() => 1 | 2;

            public static int DisplayCutout() => 128;
        }
    }
}
