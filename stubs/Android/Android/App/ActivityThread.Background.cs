// Stand-in for the system's part in the app's background work: alarms (AlarmManager) and periodic
// work (WorkManager) wait for their time on the device's clock, which runs with real time; PassTime
// moves the clock on, as if the device were left alone for that long, and starts what has come due.
// The host also takes the device's network away and gives it back.
// Work the system starts in the background (a job, a worker, a push message) runs on a thread of its
// own; the host counts it as the app being busy, and what it throws reaches the main thread.
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public static partial class ActivityThread
    {
        private static readonly List<Timer> Timers = new List<Timer>();
        private static int backgroundWork;

        /// <summary>
        /// True while background work that the host started is still running.
        /// </summary>
        internal static bool BackgroundWorkRunning => Volatile.Read(ref backgroundWork) > 0;

        /// <summary>
        /// Starts run at the given time of the device's clock (SystemClock.ElapsedRealtime), and again
        /// every interval after it when the interval is positive; replaces what was set under key.
        /// </summary>
        internal static void Schedule(object key, long atElapsedRealtime, long intervalMillis, Action run)
        {
            lock (Timers)
            {
                Timers.RemoveAll(t => Equals(t.Key, key));
                Timers.Add(new Timer { Key = key, At = atElapsedRealtime, Interval = intervalMillis, Run = run });
            }
        }

        internal static void Unschedule(object key)
        {
            lock (Timers)
            {
                Timers.RemoveAll(t => Equals(t.Key, key));
            }
        }

        /// <summary>
        /// Lets time pass on the device: each alarm and piece of work that comes due in it starts once
        /// (a repeating one is set again an interval later).
        /// </summary>
        public static void PassTime(TimeSpan time)
        {
            SystemClock.Pass((long)time.TotalMilliseconds);
            var now = SystemClock.ElapsedRealtime();
            List<Timer> due;
            lock (Timers)
            {
                due = Timers.Where(t => t.At <= now).ToList();
                Timers.RemoveAll(t => t.At <= now && t.Interval <= 0);
                due.Where(t => t.Interval > 0).ToList().ForEach(t => t.At = now + t.Interval);
            }

            due.ForEach(t => t.Run());
        }

        /// <summary>
        /// Takes the device off the network, or brings it back: the app's network callbacks hear of it
        /// and the connectivity change is broadcast.
        /// </summary>
        public static void SetNetworkAvailable(bool available)
        {
            var connectivity = (Android.Net.ConnectivityManager)GetSystemService(Application, Context.ConnectivityService);
            Post(() =>
            {
                connectivity.SetAvailable(available);
                SendBroadcast(new Intent(Android.Net.ConnectivityManager.ConnectivityAction));
            });
        }

        /// <summary>
        /// Runs the work on a background thread, as the system runs a job, a worker or a push message.
        /// </summary>
        internal static void RunInBackground(Action work)
        {
            Interlocked.Increment(ref backgroundWork);
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    var thrown = ExceptionDispatchInfo.Capture(ex);
                    Post(thrown.Throw);
                }
                finally
                {
                    Interlocked.Decrement(ref backgroundWork);
                    Post(() => { });
                }
            });
        }

        private sealed class Timer
        {
            public object Key { get; set; }
            public long At { get; set; }
            public long Interval { get; set; }
            public Action Run { get; set; }
        }
    }
}
