// Stand-in for Google Play services (Android.Gms): the host has Play services, so
// GoogleApiAvailability reports them available; Android.Gms.Tasks.Task is the completion of a Play
// services call, which carries its result or its failure to the listeners added to it.
using Android.Content;

namespace Android.Gms.Common
{
    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }

    public partial class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }
}

namespace Android.Gms.Tasks
{
    public abstract partial class Task : Java.Lang.Object
    {
        public abstract bool IsSuccessful { get; }

        public abstract Java.Lang.Object Result { get; }

        public abstract Java.Lang.Exception Exception { get; }

        public abstract Task AddOnCompleteListener(IOnCompleteListener listener);
    }

    public partial interface IOnCompleteListener
    {
        void OnComplete(Task task);
    }

    /// <summary>
    /// A call that has already ended, with its result or its failure; each listener added is told at once.
    /// </summary>
    internal sealed class CompletedTask : Task
    {
        private readonly Java.Lang.Exception exception;
        private readonly Java.Lang.Object result;

        public CompletedTask(Java.Lang.Exception exception)
        {
            this.exception = exception;
        }

        public CompletedTask(Java.Lang.Object result)
        {
            this.result = result;
        }

        public override bool IsSuccessful => exception == null;

        public override Java.Lang.Object Result => exception == null ? result : throw exception;

        public override Java.Lang.Exception Exception => exception;

        public override Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            listener.OnComplete(this);
            return this;
        }
    }
}
