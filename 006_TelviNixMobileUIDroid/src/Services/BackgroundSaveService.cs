/*
 * Runs periodic background pushes to the server. ScheduleAlarm hands an alarm PendingIntent aimed
 * at AlarmReceiver to an IAlarmListener, which registers an inexact repeating alarm. When the
 * alarm fires, the receiver stores the time under LAST_ALARM and calls EnqueueWork, and
 * OnHandleWork then runs the push. ScheduleAlarm and the receiver share that timestamp, which lets
 * ScheduleAlarm skip rescheduling while alarms are still arriving; CancelAlarm removes it, so the
 * next ScheduleAlarm call registers again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Receivers;
using TelviNix.Mobile.UI.Droid.Services;

namespace TelviNix.Mobile.UI.Droid.Services
{
    public class BackgroundSaveAlarmListener : IAlarmListener
    {
        private readonly long startMilliseconds;
        private readonly long repeatMilliseconds;

        public BackgroundSaveAlarmListener(long startMilliseconds, long repeatMilliseconds)
        {
            this.startMilliseconds = startMilliseconds;
            this.repeatMilliseconds = repeatMilliseconds;
        }

        public void ScheduleAlarms(AlarmManager mgr, PendingIntent pi, Context context)
        {
            // The first trigger is the current boot-relative time plus startMilliseconds;
            // ElapsedRealtime alarms do not wake a sleeping device.
            mgr.SetInexactRepeating(AlarmType.ElapsedRealtime, (SystemClock.ElapsedRealtime() + startMilliseconds), repeatMilliseconds, pi);
        }

        public void SendWakefulWork(Context context)
        {
            BackgroundSaveService.EnqueueWork(context);
        }

        public long GetMaxAge()
        {
            // With a 15-minute repeat the limit is 1,800,000 ms; a local configuration returns 0,
            // so any elapsed time counts as stale.
            return IoC.Resolve<IPropertiesReader>().IsLocal() ? 0 : this.repeatMilliseconds * 2;
        }
    }

    [Service(Name = "com.telvinix.mono.BackgroundSaveService", Permission = "android.permission.BIND_JOB_SERVICE")]
    public class BackgroundSaveService : JobIntentService
    {
        public const string NAME = "com.telvinix.mono.BackgroundSaveService";
        public const string LAST_ALARM = "com.telvinix.mono.BackgroundSaveService.lastAlarm";
        private const int JOB_ID = 1000;

        public static void EnqueueWork(Context context)
        {
            var intent = new Intent();
            intent.PutExtra("label", "background_save");
            // Every request uses the same job id, 1000.
            EnqueueWork(context, Java.Lang.Class.FromType(typeof(BackgroundSaveService)), JOB_ID, intent);
        }

        //Handles work request
        protected override void OnHandleWork(Intent intent)
        {
            // Falls back to the intent's text when no label extra is present.
            var label = intent.GetStringExtra("label") ?? intent.ToString();
            Log.Verbose("TelviNix", "Executing work: " + label);

            // Skips the push while a sync is running; the next alarm tries again.
            if (ActionManager.IsSyncRunning())
                return;

            var controller = new BackgroundSaveController();
            try
            {
                // Blocks the work thread until the push finishes; failures are logged and not
                // rethrown, so the job still completes.
                controller.PushToServer(false).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Log.Error("TelviNix", "Background save failed: " + e);
            }

            Log.Verbose("TelviNix", "Completed service");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Log.Verbose("TelviNix", "Completed service");
        }

        public static void ScheduleAlarm(IAlarmListener alarmListener, Context context, bool force)
        {
            var prefs = context.GetSharedPreferences(NAME, FileCreationMode.Private);
            var lastAlarmMillis = prefs.GetLong(LAST_ALARM, 0);

            var now = DateTime.UtcNow.MillisecondsSince1970();
            // A missing timestamp reads as 0. Example with a 30-minute limit: an alarm 20 minutes
            // ago leaves things as they are, one 31 minutes ago reschedules; a timestamp in the
            // future never reschedules unless forced.
            if (lastAlarmMillis == 0 || force || (now > lastAlarmMillis && now - lastAlarmMillis > alarmListener.GetMaxAge()))
            {
                var mgr = (AlarmManager)context.GetSystemService(Context.AlarmService);
                var intent = new Intent(context, typeof(AlarmReceiver));
                // Request code 0 with this explicit intent must match CancelAlarm's PendingIntent,
                // or cancelling would not find the alarm.
                var pi = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.Immutable);

                alarmListener.ScheduleAlarms(mgr, pi, context);
            }
        }

        public static void CancelAlarm(Context context)
        {
            var mgr = (AlarmManager)context.GetSystemService(Context.AlarmService);
            var intent = new Intent(context, typeof(AlarmReceiver));
            var pi = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.Immutable);

            mgr.Cancel(pi);

            //Clear the stored time of the last alarm
            var prefs = context.GetSharedPreferences(NAME, FileCreationMode.Private);
            prefs.Edit().Remove(LAST_ALARM).Commit();
        }
    }
}
