// Stand-in for AndroidX.Work: WorkManager takes the unique periodic work the app enqueues, but the
// host runs no background jobs. Worker and its result types are the base of the app's workers.
using Android.Content;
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

        public Operation EnqueueUniquePeriodicWork(string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest periodicWork) =>
            new Operation();

        public Operation CancelUniqueWork(string uniqueWorkName) => new Operation();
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

        public sealed partial class Builder : Java.Lang.Object
        {
            private Builder()
            {
            }

            public static Builder From<TWorker>(long repeatInterval, TimeUnit repeatIntervalTimeUnit)
                where TWorker : ListenableWorker => new Builder();

            public Builder SetInitialDelay(long duration, TimeUnit timeUnit) => this;

            public WorkRequest Build() => new PeriodicWorkRequest();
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
