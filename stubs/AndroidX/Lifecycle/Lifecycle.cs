// Stand-in for AndroidX.Lifecycle's process lifecycle: ProcessLifecycleOwner tells its observers
// when the app comes to the foreground (its first screen starts) and goes to the background (its last
// screen stops), by calling their methods marked [Lifecycle.Event.OnStart] and [Lifecycle.Event.OnStop].
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.OS;

namespace AndroidX.Lifecycle
{
    /// <summary>
    /// Marks a class whose annotated methods follow a lifecycle.
    /// </summary>
    public partial interface ILifecycleObserver
    {
    }

    public partial interface ILifecycleOwner
    {
        Lifecycle Lifecycle { get; }
    }

    public abstract partial class Lifecycle : Java.Lang.Object
    {
        public abstract void AddObserver(ILifecycleObserver observer);

        public sealed partial class Event : Java.Lang.Object
        {
            private Event()
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStartAttribute : Attribute
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStopAttribute : Attribute
            {
            }
        }
    }

    public sealed partial class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        private static ProcessLifecycleOwner instance;
        private readonly ProcessLifecycle lifecycle = new ProcessLifecycle();

        private ProcessLifecycleOwner()
        {
            ActivityThread.Application?.RegisterActivityLifecycleCallbacks(lifecycle);
        }

        public static ILifecycleOwner Get() => instance ??= new ProcessLifecycleOwner();

        public Lifecycle Lifecycle => lifecycle;

        private sealed class ProcessLifecycle : Lifecycle, Application.IActivityLifecycleCallbacks
        {
            private readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver>();
            private int started;

            public override void AddObserver(ILifecycleObserver observer) => observers.Add(observer);

            private void Raise<TEvent>()
                where TEvent : Attribute
            {
                foreach (var observer in observers.ToList())
                {
                    var methods = observer.GetType()
                        .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.GetCustomAttribute<TEvent>() != null && m.GetParameters().Length == 0);
                    foreach (var method in methods)
                    {
                        method.Invoke(observer, null);
                    }
                }
            }

            public void OnActivityStarted(Android.App.Activity activity)
            {
                if (++started == 1)
                {
                    Raise<Event.OnStartAttribute>();
                }
            }

            public void OnActivityStopped(Android.App.Activity activity)
            {
                if (--started == 0)
                {
                    Raise<Event.OnStopAttribute>();
                }
            }

            public void OnActivityCreated(Android.App.Activity activity, Bundle savedInstanceState)
            {
            }

            public void OnActivityResumed(Android.App.Activity activity)
            {
            }

            public void OnActivityPaused(Android.App.Activity activity)
            {
            }

            public void OnActivityDestroyed(Android.App.Activity activity)
            {
            }
        }
    }
}
