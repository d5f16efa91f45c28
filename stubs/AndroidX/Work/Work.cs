// Stand-in for AndroidX.Work: WorkManager keeps the unique periodic work the app enqueues (by name,
// until cancelled); the host runs no background jobs by itself. Worker and its result types are the
// base of the app's workers.
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Java.Util.Concurrent;

namespace AndroidX.Work
{
    public partial class WorkManager : Java.Lang.Object
    {
        private static WorkManager instance;
        private readonly Dictionary<string, PeriodicWorkRequest> uniqueWork = new Dictionary<string, PeriodicWorkRequest>();

        private WorkManager()
        {
        }

        public static WorkManager GetInstance(Context context) => instance ??= new WorkManager();

        /// <summary>
        /// The unique periodic work enqueued, by name.
        /// </summary>
        public IReadOnlyDictionary<string, PeriodicWorkRequest> UniqueWork => uniqueWork;

        public Operation EnqueueUniquePeriodicWork(string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest periodicWork)
        {
            if (existingPeriodicWorkPolicy != ExistingPeriodicWorkPolicy.Keep || !uniqueWork.ContainsKey(uniqueWorkName))
            {
                uniqueWork[uniqueWorkName] = periodicWork;
            }

            return new Operation();
        }

        public Operation CancelUniqueWork(string uniqueWorkName)
        {
            uniqueWork.Remove(uniqueWorkName);
            return new Operation();
        }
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

        public static ExistingPeriodicWorkPolicy Keep { get; } = new ExistingPeriodicWorkPolicy();

        public static ExistingPeriodicWorkPolicy Update { get; } = new ExistingPeriodicWorkPolicy();
    }

    public abstract partial class WorkRequest : Java.Lang.Object
    {
        protected WorkRequest(Type workerType)
        {
            WorkerType = workerType;
        }

        public Type WorkerType { get; }
    }

    public sealed partial class PeriodicWorkRequest : WorkRequest
    {
        private PeriodicWorkRequest(Type workerType, long repeatIntervalMillis, long initialDelayMillis)
            : base(workerType)
        {
            RepeatIntervalMillis = repeatIntervalMillis;
            InitialDelayMillis = initialDelayMillis;
        }

        public long RepeatIntervalMillis { get; }

        public long InitialDelayMillis { get; }

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly Type workerType;
            private readonly long repeatIntervalMillis;
            private long initialDelayMillis;

            private Builder(Type workerType, long repeatIntervalMillis)
            {
                this.workerType = workerType;
                this.repeatIntervalMillis = repeatIntervalMillis;
            }

            public static Builder From<TWorker>(long repeatInterval, TimeUnit repeatIntervalTimeUnit)
                where TWorker : ListenableWorker =>
                new Builder(typeof(TWorker), repeatIntervalTimeUnit.ToMillis(repeatInterval));

            public Builder SetInitialDelay(long duration, TimeUnit timeUnit)
            {
                initialDelayMillis = timeUnit.ToMillis(duration);
                return this;
            }

            public WorkRequest Build() => new PeriodicWorkRequest(workerType, repeatIntervalMillis, initialDelayMillis);
        }
    }

    public abstract partial class ListenableWorker : Java.Lang.Object
    {
        protected ListenableWorker(Context appContext, WorkerParameters workerParams)
        {
            ApplicationContext = appContext;
            Parameters = workerParams;
        }

        protected ListenableWorker(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context ApplicationContext { get; }

        public WorkerParameters Parameters { get; }

        /// <summary>
        /// Why the system stopped the work (one of the WorkInfo.StopReason values).
        /// </summary>
        public int StopReason { get; internal set; }

        public virtual void OnStopped()
        {
        }

        public abstract partial class Result : Java.Lang.Object
        {
            public static Result InvokeSuccess() => new Outcome("SUCCESS");

            public static Result InvokeRetry() => new Outcome("RETRY");

            public static Result InvokeFailure() => new Outcome("FAILURE");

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
