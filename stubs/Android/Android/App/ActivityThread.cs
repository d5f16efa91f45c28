// Stand-in for the Android host's process side (the part of the OS that Mono.Android hides): it binds
// the Application, keeps the activity back stack and runs each activity's lifecycle on the main thread,
// hands out system services, delivers broadcasts to registered receivers, and opens the device's own
// apps (DeviceApps.cs) for an intent that no activity of the app takes. A host program drives it:
// BindApplication, StartActivity with an Intent, then Looper.MainLooper.RunUntilIdle.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public static partial class ActivityThread
    {
        private static readonly List<ActivityRecord> Stack = new List<ActivityRecord>();
        private static readonly List<(Context owner, BroadcastReceiver receiver, IntentFilter filter)> Receivers =
            new List<(Context, BroadcastReceiver, IntentFilter)>();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>();
        private static PackageInfoHolder package;

        public static Application Application { get; private set; }

        /// <summary>
        /// The activity on top of the back stack, or null when none is shown.
        /// </summary>
        public static Activity CurrentActivity => Stack.Count == 0 ? null : Stack[^1].Activity;

        public static IReadOnlyList<Activity> Activities => Stack.Select(r => r.Activity).ToList();

        internal static PackageInfoHolder Package => package ??= PackageInfoHolder.Load();

        /// <summary>
        /// Folder of the app's Android files: res/, assets/, R.txt and AndroidManifest.xml, copied
        /// beside the program by the build.
        /// </summary>
        public static string AppDirectory => Path.Combine(AppContext.BaseDirectory, "android");

        /// <summary>
        /// Makes the calling thread the main thread, attaches the application and runs its OnCreate.
        /// The app's data lives in dataDirectory when one is given, else in the user's local
        /// application data folder.
        /// </summary>
        public static void BindApplication(Application application, string dataDirectory = null)
        {
            if (dataDirectory != null)
            {
                Package.DataDirectory = dataDirectory;
            }

            // As on a device, the app's home, where .NET's special folders such as MyDocuments lie, is its own data
            // folder.
            System.Environment.SetEnvironmentVariable("HOME", Package.DataDirectory);
            Directory.CreateDirectory(Path.Combine(Package.DataDirectory, "Documents"));
            Looper.PrepareMainLooper();
            Application = application;
            application.OnCreate();
        }

        /// <summary>
        /// The app that hears of the activity's lifecycle: none for the device's own apps.
        /// </summary>
        private static Application CallbacksOf(Activity activity) => activity is DeviceAppActivity ? null : Application;

        internal static void Post(Action action) => Looper.MainLooper.Enqueue(action);

        internal static void StartActivity(Context from, Intent intent, Activity caller, int requestCode)
        {
            var type = intent.ComponentType ?? DeviceAppActivity.For(intent)
                ?? throw new ActivityNotFoundException($"No Activity found to handle {intent}");

            // Like the OS, the start is checked at once and carried out later on the main thread.
            Post(() => Launch(type, new Intent(intent), caller, requestCode));
        }

        private static void Launch(Type type, Intent intent, Activity caller, int requestCode)
        {
            var previous = CurrentActivity;

            if ((intent.Flags & ActivityFlags.ClearTop) != 0 && Stack.Any(r => r.Activity.GetType() == type))
            {
                // Closes every screen above the existing one (none of them comes back to the front on
                // the way), which then gets the new intent and is resumed.
                while (CurrentActivity.GetType() != type)
                {
                    FinishNow(Stack[^1], resumeNext: false);
                }

                var existing = CurrentActivity;
                existing.Intent = intent;
                existing.PerformNewIntent(intent);
                ResumeTop();
                return;
            }

            if (previous != null && previous.State == Activity.Lifecycle.Resumed)
            {
                previous.PerformPause();
                CallbacksOf(previous)?.Dispatch(c => c.OnActivityPaused(previous));
            }

            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            var record = new ActivityRecord(activity, caller, requestCode);
            Stack.Add(record);

            activity.PerformCreate(null);
            CallbacksOf(activity)?.Dispatch(c => c.OnActivityCreated(activity, null));
            if (activity.IsFinishing)
            {
                return;
            }

            activity.PerformStart();
            CallbacksOf(activity)?.Dispatch(c => c.OnActivityStarted(activity));
            activity.PerformResume();
            CallbacksOf(activity)?.Dispatch(c => c.OnActivityResumed(activity));

            if (previous != null && previous.State == Activity.Lifecycle.Paused)
            {
                previous.PerformStop();
                CallbacksOf(previous)?.Dispatch(c => c.OnActivityStopped(previous));
            }
        }

        internal static void Finish(Activity activity) => Post(() =>
        {
            var record = Stack.FirstOrDefault(r => r.Activity == activity);
            if (record != null)
            {
                FinishNow(record);
            }
        });

        private static void FinishNow(ActivityRecord record, bool resumeNext = true)
        {
            var activity = record.Activity;
            var wasTop = CurrentActivity == activity;
            if (activity.State == Activity.Lifecycle.Resumed)
            {
                activity.PerformPause();
                CallbacksOf(activity)?.Dispatch(c => c.OnActivityPaused(activity));
            }

            Stack.Remove(record);

            if (record.Caller != null && record.RequestCode >= 0 && !record.Caller.IsDestroyed)
            {
                record.Caller.PerformActivityResult(record.RequestCode, Result.Canceled, null);
            }

            if (wasTop && resumeNext)
            {
                ResumeTop();
            }

            if (activity.State is Activity.Lifecycle.Paused or Activity.Lifecycle.Started)
            {
                activity.PerformStop();
                CallbacksOf(activity)?.Dispatch(c => c.OnActivityStopped(activity));
            }

            if (activity.State != Activity.Lifecycle.Destroyed)
            {
                activity.PerformDestroy();
                CallbacksOf(activity)?.Dispatch(c => c.OnActivityDestroyed(activity));
            }

            Receivers.RemoveAll(r => r.owner == activity);
        }

        /// <summary>
        /// The screen on top comes to the front again.
        /// </summary>
        private static void ResumeTop()
        {
            var next = CurrentActivity;
            if (next != null && next.State != Activity.Lifecycle.Resumed)
            {
                if (next.State == Activity.Lifecycle.Stopped)
                {
                    next.PerformStart();
                    CallbacksOf(next)?.Dispatch(c => c.OnActivityStarted(next));
                }

                next.PerformResume();
                CallbacksOf(next)?.Dispatch(c => c.OnActivityResumed(next));
            }
        }

        /// <summary>
        /// Presses the back key on the current screen.
        /// </summary>
        public static void PressBack() => Post(() => CurrentActivity?.OnBackPressed());

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.LayoutInflaterService:
                    return Android.Views.LayoutInflater.From(context);
                case Context.VibratorService:
                case Context.VibratorManagerService:
                    // The host has no vibration motor.
                    return null;
            }

            lock (Services)
            {
                if (!Services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        Context.BluetoothService => new Android.Bluetooth.BluetoothManager(),
                        Context.ConnectivityService => new Android.Net.ConnectivityManager(),
                        Context.NotificationService => new NotificationManager(),
                        Context.AlarmService => new AlarmManager(),
                        Context.AudioService => new Android.Media.AudioManager(),
                        Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        _ => null
                    };
                    Services[name] = service;
                }

                return service;
            }
        }

        internal static Intent RegisterReceiver(Context owner, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
            {
                Receivers.Add((owner, receiver, filter));
            }

            return null;
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.receiver == receiver) == 0)
                {
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
                }
            }
        }

        /// <summary>
        /// Delivers the intent on the main thread to every registered receiver whose filter matches,
        /// and to the receivers that the app declares for its action; returns how many take it.
        /// </summary>
        public static int SendBroadcast(Intent intent)
        {
            // An intent for a receiver class of the app (as the manifest declares it) goes to a new
            // instance of that receiver.
            if (intent.ComponentType != null && typeof(BroadcastReceiver).IsAssignableFrom(intent.ComponentType))
            {
                var declared = (BroadcastReceiver)Activator.CreateInstance(intent.ComponentType);
                Post(() => declared.OnReceive(Application, new Intent(intent)));
                return 1;
            }

            // The app's receivers that its manifest declares for the action take it too.
            var declaredReceivers = Application.GetType().Assembly.GetTypes()
                .Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttributes(typeof(BroadcastReceiverAttribute), false).Length > 0
                    && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .Select(t => ((Context)Application, (BroadcastReceiver)Activator.CreateInstance(t), (IntentFilter)null));

            List<(Context owner, BroadcastReceiver receiver, IntentFilter filter)> matching;
            lock (Receivers)
            {
                matching = Receivers.Where(r => r.filter.Matches(intent)).Concat(declaredReceivers).ToList();
            }

            foreach (var (owner, receiver, _) in matching)
            {
                Post(() => receiver.OnReceive(owner, new Intent(intent)));
            }

            return matching.Count;
        }

        private sealed class ActivityRecord
        {
            public ActivityRecord(Activity activity, Activity caller, int requestCode)
            {
                Activity = activity;
                Caller = caller;
                RequestCode = requestCode;
            }

            public Activity Activity { get; }
            public Activity Caller { get; }
            public int RequestCode { get; }
        }

        /// <summary>
        /// The package as AndroidManifest.xml declares it, and where its data lives on the host.
        /// </summary>
        internal sealed class PackageInfoHolder
        {
            public string PackageName { get; private set; }
            public string VersionName { get; private set; }
            public int VersionCode { get; private set; }
            public string DataDirectory { get; set; }
            public PackageManager PackageManager { get; private set; }

            public static PackageInfoHolder Load()
            {
                var manifest = Path.Combine(AppDirectory, "AndroidManifest.xml");
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = File.Exists(manifest) ? XDocument.Load(manifest).Root : null;
                var holder = new PackageInfoHolder
                {
                    PackageName = (string)root?.Attribute("package") ?? "app",
                    VersionName = (string)root?.Attribute(android + "versionName"),
                    VersionCode = int.TryParse((string)root?.Attribute(android + "versionCode"), out var code) ? code : 0,
                };
                holder.DataDirectory = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create), holder.PackageName);
                holder.PackageManager = new PackageManager(holder);
                return holder;
            }
        }
    }
}
