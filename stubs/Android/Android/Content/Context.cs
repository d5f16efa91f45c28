// Stand-in for Android.Content.Context and ContextWrapper: the app's handle on the Android host
// (its package, resources, assets, preferences, system services, broadcasts and activity starts).
// All contexts of the process share one host, kept by Android.App.ActivityThread.
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string BluetoothService = "bluetooth";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string VibratorService = "vibrator";
        public const string VibratorManagerService = "vibrator_manager";
        public const string AudioService = "audio";
        public const string InputMethodService = "input_method";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual string PackageName => ActivityThread.Package.PackageName;

        public virtual PackageManager PackageManager => ActivityThread.Package.PackageManager;

        public virtual Resources Resources => Resources.Instance;

        public virtual AssetManager Assets => AssetManager.Instance;

        /// <summary>
        /// The app's private files folder under the host's data folder for this package.
        /// </summary>
        public virtual Java.IO.File FilesDir => Directory(Path.Combine(ActivityThread.Package.DataDirectory, "files"));

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var path = Path.Combine(ActivityThread.Package.DataDirectory, "external", "files");
            return Directory(type == null ? path : Path.Combine(path, type));
        }

        private static Java.IO.File Directory(string path)
        {
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual Java.Lang.Object GetSystemService(string name) => ActivityThread.GetSystemService(this, name);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null, -1);

        public virtual void SendBroadcast(Intent intent) => ActivityThread.SendBroadcast(intent);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) =>
            ActivityThread.RegisterReceiver(this, receiver, filter);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags) =>
            ActivityThread.RegisterReceiver(this, receiver, filter);

        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => ActivityThread.UnregisterReceiver(receiver);
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext)
        {
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        SingleTop = 0x20000000,
        ClearTask = 0x00008000,
    }

    [Flags]
    public enum ReceiverFlags
    {
        Exported = 0x2,
        NotExported = 0x4,
    }

    public partial class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message)
            : base(message)
        {
        }
    }
}
