/*
 * An AndroidX WorkManager job that pushes pending background saves to the server. DoWork asks for
 * a retry while a sync is in progress; otherwise it runs the push synchronously on the worker
 * thread. OnStopped reports to event tracking when the OS stops the job for quota or standby
 * reasons.
 */
using System;
using Android.Content;
using AndroidX.Work;
using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Activities;
using ListenableWorker = AndroidX.Work.ListenableWorker;

namespace TelviNix.Mobile.UI.Droid.Workers
{
    public class BackgroundSaveWorker : Worker
    {
        /// <summary>
        /// Field initializers run for both constructors, so both services are resolved from the IoC
        /// container however the worker is created.
        /// </summary>
        readonly ILogger logger = IoC.Resolve<ILogger>();
        readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();

        /// <summary>
        /// Used by the .NET Android runtime when it wraps an existing Java instance of this worker.
        /// </summary>
        public BackgroundSaveWorker(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public BackgroundSaveWorker(Context context, WorkerParameters workerParams)
            : base(context, workerParams)
        {
        }

        public override ListenableWorker.Result DoWork()
        {
            logger.Verbose("Executing work: BackgroundSaveWorker");

            // Returning Retry asks WorkManager to reschedule the job later under its backoff
            // policy instead of running the push alongside a sync.
            if (ActionManager.IsSyncRunning())
            {
                return Result.InvokeRetry();
            }

            var controller = new BackgroundSaveController();
            // RunSync blocks until the push finishes, because Worker.DoWork must return its result
            // synchronously.
            controller.PushToServer(false).RunSync();

            logger.Verbose("Completed work: BackgroundSaveWorker");
            return Result.InvokeSuccess();
        }

        public override void OnStopped()
        {
            base.OnStopped();

            switch (StopReason)
            {
                case WorkInfo.StopReasonQuota:
                    eventTracker.TrackEvent("BackgroundSaveWorker was stopped by the OS because the app has exceeded its background work quota. " +
                        "The OS limits how often background jobs can run based on app usage patterns. " +
                        "Background sync will resume when the quota resets or the user next opens the app.");
                    break;
                case WorkInfo.StopReasonAppStandby:
                    eventTracker.TrackEvent("BackgroundSaveWorker was stopped by the OS because the app has been idle too long and placed in a restrictive standby bucket. " +
                        "Background sync will resume when the user next opens the app.");
                    break;
            }
        }
    }
}
