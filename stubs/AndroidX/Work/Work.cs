// Stand-in for AndroidX.Work: WorkManager keeps the unique periodic work the app enqueues and runs
// it when it comes due on the device's clock (ActivityThread.PassTime): a new worker of the request's
// type does its work on a background thread. Worker and its result types are the base of the app's
// workers.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Util.Concurrent;

namespace AndroidX.Work
{
    public partial class WorkManager : Java.Lang.Object
    {
        private static WorkManager instance;

        private WorkManager()
        {
        }

        public static WorkManager GetInstance(Context context) => instance ??= new WorkManager();

        /// <summary>
        /// Replaces the work of that name (the app's policy here is Update).
        /// </summary>
        public Operation EnqueueUniquePeriodicWork(string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest periodicWork)
        {
            ActivityThread.Schedule(Key(uniqueWorkName), SystemClock.ElapsedRealtime() + periodicWork.InitialDelayMillis, periodicWork.IntervalMillis,
                () => ActivityThread.RunInBackground(() =>
                    ((Worker)Activator.CreateInstance(periodicWork.WorkerType, Android.App.Application.Context, new WorkerParameters())).DoWork()));
            return new Operation();
        }

        public Operation CancelUniqueWork(string uniqueWorkName)
        {
            ActivityThread.Unschedule(Key(uniqueWorkName));
            return new Operation();
        }

        private static string Key(string uniqueWorkName) => "work:" + uniqueWorkName;
    }

    /// <summary>
    /// The result of a WorkManager call, which the host completes at once.
    /// </summary>
    public partial class Operation : Java.Lang.Object
    {
    }

    public sealed partial class ExistingPeriodicWorkPolicy : Java.Lang.Object
    {
        private ExistingPeriodicWorkPolicy()
        {
        }

        public static ExistingPeriodicWorkPolicy Update { get; } = new ExistingPeriodicWorkPolicy();
    }

    public abstract partial class WorkRequest : Java.Lang.Object
    {
    }

    public sealed partial class PeriodicWorkRequest : WorkRequest
    {
        private PeriodicWorkRequest()
        {
        }

        internal Type WorkerType { get; private set; }

        internal long IntervalMillis { get; private set; }

        internal long InitialDelayMillis { get; private set; }

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly PeriodicWorkRequest request = new PeriodicWorkRequest();

            private Builder()
            {
            }

            public static Builder From<TWorker>(long repeatInterval, TimeUnit repeatIntervalTimeUnit)
                where TWorker : ListenableWorker
            {
                var builder = new Builder();
                builder.request.WorkerType = typeof(TWorker);
                builder.request.IntervalMillis = repeatIntervalTimeUnit.ToMillis(repeatInterval);
                return builder;
            }

            public Builder SetInitialDelay(long duration, TimeUnit timeUnit)
            {
                request.InitialDelayMillis = timeUnit.ToMillis(duration);
                return this;
            }

            public WorkRequest Build() => request;
        }
    }

    public abstract partial class ListenableWorker : Java.Lang.Object
    {
        protected ListenableWorker(Context appContext, WorkerParameters workerParams)
        {
        }

        protected ListenableWorker(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Why the system stopped the work (one of the WorkInfo.StopReason values).
        /// </summary>
        public int StopReason { get; }

        public virtual void OnStopped()
        {
        }

        public abstract partial class Result : Java.Lang.Object
        {
            public static Result InvokeSuccess() => new Outcome("SUCCESS");

            public static Result InvokeRetry() => new Outcome("RETRY");

            private sealed class Outcome : Result
            {
                private readonly string name;

                public Outcome(string name)
                {
                    this.name = name;
                }

                public override string ToString() => name;
            }
        }
    }

    public abstract partial class Worker : ListenableWorker
    {
        protected Worker(Context context, WorkerParameters workerParams)
            : base(context, workerParams)
        {
        }

        protected Worker(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract Result DoWork();
    }

    public sealed partial class WorkerParameters : Java.Lang.Object
    {
    }

    public sealed partial class WorkInfo : Java.Lang.Object
    {
        public const int StopReasonQuota = 10;
        public const int StopReasonAppStandby = 12;

        private WorkInfo()
        {
        }
    }
}
