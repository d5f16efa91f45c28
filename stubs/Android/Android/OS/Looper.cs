// Stand-in for Android.OS.Looper, Handler and the main thread's message queue of the Android host.
// The thread that first calls Looper.PrepareMainLooper (the host) is the main (UI) thread; work posted
// to it runs only when that thread pumps the queue (Looper.MainLooper.RunUntilIdle), as on a device.
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        private static Looper mainLooper;
        private readonly object gate = new object();
        private readonly Queue<Action> queue = new Queue<Action>();

        private Looper(Thread thread)
        {
            Thread = thread;
        }

        /// <summary>
        /// The main looper; made on first use for the thread that asks, if the host did not prepare it.
        /// </summary>
        public static Looper MainLooper
        {
            get
            {
                if (mainLooper == null)
                {
                    PrepareMainLooper();
                }

                return mainLooper;
            }
        }

        public Thread Thread { get; }

        public bool IsCurrentThread => Thread.CurrentThread == Thread;

        /// <summary>
        /// Makes the calling thread the main thread, with a synchronization context that posts
        /// continuations back to its queue.
        /// </summary>
        public static void PrepareMainLooper()
        {
            mainLooper = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(mainLooper));
        }

        internal void Enqueue(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        private Action TakeDue(int waitMillis)
        {
            lock (gate)
            {
                var until = SystemClock.UptimeMillis() + waitMillis;
                while (queue.Count == 0)
                {
                    var now = SystemClock.UptimeMillis();
                    if (now >= until)
                    {
                        return null;
                    }

                    Monitor.Wait(gate, (int)Math.Max(1, until - now));
                }

                return queue.Dequeue();
            }
        }

        /// <summary>
        /// Runs queued work on the calling (main) thread until nothing more arrives for
        /// idleMillis; work posted meanwhile, also from other threads, runs in order.
        /// </summary>
        public void RunUntilIdle(int idleMillis = 50)
        {
            if (!IsCurrentThread)
            {
                throw new InvalidOperationException("Only the main thread pumps the main looper.");
            }

            Action action;
            while ((action = TakeDue(idleMillis)) != null)
            {
                runningSince = SystemClock.UptimeMillis();
                try
                {
                    action();
                }
                finally
                {
                    runningSince = -1;
                }
            }
        }

        private long runningSince = -1;

        /// <summary>
        /// How long the main thread has been running its current piece of work, or 0 when idle.
        /// </summary>
        internal long BusyMillis => runningSince < 0 ? 0 : SystemClock.UptimeMillis() - runningSince;

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper looper;

            public LooperSynchronizationContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }

                using var done = new ManualResetEventSlim();
                looper.Enqueue(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        private readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Enqueue(action);
            return true;
        }
    }

    public static partial class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
        private static long passed;

        public static long UptimeMillis() => Clock.ElapsedMilliseconds;

        /// <summary>
        /// Time since boot, including the time the host let pass (ActivityThread.PassTime).
        /// </summary>
        public static long ElapsedRealtime() => System.Environment.TickCount64 + Interlocked.Read(ref passed);

        internal static void Pass(long millis) => Interlocked.Add(ref passed, millis);
    }
}
