// Stand-in for Google Play services (Android.Gms): the host has no Play services, so
// GoogleApiAvailability reports them missing; Android.Gms.Tasks.Task is the completion of a Play
// services call, which carries its result or its failure to the listeners added to it.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Common
{
    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.ServiceMissing;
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
        public abstract bool IsComplete { get; }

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
    /// A task that the stand-in completes with a result or a failure; listeners added later are told at once.
    /// </summary>
    internal sealed class CompletedTask : Task
    {
        private readonly List<IOnCompleteListener> listeners = new List<IOnCompleteListener>();
        private Java.Lang.Object result;
        private Java.Lang.Exception exception;
        private bool complete;

        public override bool IsComplete => complete;

        public override bool IsSuccessful => complete && exception == null;

        public override Java.Lang.Object Result => exception == null ? result : throw exception;

        public override Java.Lang.Exception Exception => exception;

        public void SetResult(Java.Lang.Object value) => Complete(value, null);

        public void SetException(Java.Lang.Exception value) => Complete(null, value);

        private void Complete(Java.Lang.Object value, Java.Lang.Exception error)
        {
            result = value;
            exception = error;
            complete = true;
            foreach (var listener in listeners.ToList())
            {
                listener.OnComplete(this);
            }
        }

        public override Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            listeners.Add(listener);
            if (complete)
            {
                listener.OnComplete(this);
            }

            return this;
        }
    }
}
