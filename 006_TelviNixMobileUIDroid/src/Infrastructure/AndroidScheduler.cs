/*
 * Maps scheduled tasks onto WorkManager unique periodic work. Only BackgroundRecordPush is
 * handled; any other task passes through Schedule and Cancel with no effect. Schedule and Cancel
 * derive the same unique name from the task, so a cancel targets the work that Schedule enqueued.
 */
using Android.App;
using AndroidX.Work;
using TelviNix.Mobile.UI.Droid.Workers;
using Java.Util.Concurrent;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidScheduler : IScheduler
{
    private readonly ILocalNotificationProvider localNotificationProvider;

    public AndroidScheduler()
    {
        // Resolved when the scheduler is constructed, so the notification provider must already be
        // registered at that point.
        localNotificationProvider = TelviNix.Mobile.IoC.Resolve<ILocalNotificationProvider>();
    }

    public void ScheduleImmediate(ScheduleTasks task)
    {
        // No initial delay and a 15-minute period, the shortest interval WorkManager allows for
        // periodic work.
        Schedule(task, 0, 15);
    }

    public void Schedule(ScheduleTasks task, int startSeconds, int repeatMinutes)
    {
        switch (task)
        {
            case ScheduleTasks.BackgroundRecordPush:
                var workManager = WorkManager.GetInstance(global::Android.App.Application.Context);

                var repeatingRequest = PeriodicWorkRequest.Builder
                    .From<BackgroundSaveWorker>(repeatMinutes, TimeUnit.Minutes)
                    .SetInitialDelay(startSeconds, TimeUnit.Seconds)
                    .Build() as PeriodicWorkRequest;

                // The Update policy replaces the parameters of existing work with this name
                // instead of adding a second copy.
                workManager.EnqueueUniquePeriodicWork(
                    $"com.telvinix.mono.{task}",
                    ExistingPeriodicWorkPolicy.Update,
                    repeatingRequest
                );
                break;
        }
    }

    public void Cancel(ScheduleTasks task, bool isPermanentCancellation)
    {
        switch (task)
        {
            case ScheduleTasks.BackgroundRecordPush:
                var workManager = WorkManager.GetInstance(global::Android.App.Application.Context);
                workManager.CancelUniqueWork($"com.telvinix.mono.{task}");

                // Only a permanent cancellation also dismisses the unpushed-records notification.
                if (isPermanentCancellation)
                {
                    localNotificationProvider.DismissPersistent(PersistNotificationChannels.UnpushedRecords);
                }
                break;
        }
    }

    public void CancelAll()
    {
        Cancel(ScheduleTasks.BackgroundRecordPush, true);
    }
}
