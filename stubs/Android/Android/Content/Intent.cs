// Stand-in for Android.Content.Intent: a description of an activity to start or a
// broadcast to send, with its action, data, type, target and extras.
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public partial class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly List<string> categories = new List<string>();
        private Bundle extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            SetClass(packageContext, type);
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Package = other.Package;
            ComponentType = other.ComponentType;
            Flags = other.Flags;
            categories.AddRange(other.categories);
            extras = other.extras == null ? null : new Bundle(other.extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public string Package { get; private set; }

        /// <summary>
        /// The managed class the intent names, when it was made for a class.
        /// </summary>
        public Type ComponentType { get; private set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories => categories;

        /// <summary>
        /// A copy of the extras, or null when the intent has none.
        /// </summary>
        public Bundle Extras => extras == null ? null : new Bundle(extras);

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            ComponentType = type;
            return this;
        }

        public Intent AddCategory(string category)
        {
            categories.Add(category);
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        private Intent Put(string name, object value)
        {
            (extras ??= new Bundle()).PutValue(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => extras?.GetValue(name) as string;
        public int GetIntExtra(string name, int defaultValue) => extras?.GetValue(name) is int value ? value : defaultValue;

        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetValue(name) as Java.Lang.Object;

        /// <summary>
        /// Typed form: the extra is returned only when it is of the given class.
        /// </summary>
        public Java.Lang.Object GetParcelableExtra(string name, Java.Lang.Class clazz)
        {
            var value = GetParcelableExtra(name);
            return value != null && clazz.IsInstance(value) ? value : null;
        }

        public override string ToString() =>
            $"Intent {{ act={Action} dat={Data} typ={Type} pkg={Package} cmp={ComponentType} {extras} }}";
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> actions = new List<string>();
        private readonly List<string> categories = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action) => actions.Add(action);

        public void AddCategory(string category) => categories.Add(category);

        /// <summary>
        /// As on Android, an intent matches when its action is one of the filter's and every one
        /// of its categories is in the filter.
        /// </summary>
        public bool Matches(Intent intent) =>
            intent.Action != null && actions.Contains(intent.Action) && intent.Categories.All(categories.Contains);
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }
}
