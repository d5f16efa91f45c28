/*
 * Handles alarm broadcasts for background saving: an intent without an action comes from the
 * scheduled alarm, so the time is stored and a save job is queued; any other broadcast forces the
 * repeating alarm to be registered again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Services;

namespace TelviNix.Mobile.UI.Droid.Receivers
{
    [BroadcastReceiver]
    public class AlarmReceiver : BroadcastReceiver
    {
        private const long MILLISECONDS_FIFTEEN_MINUTES = 900000;

        public override void OnReceive(Context context, Intent intent)
        {
            // Both the first delay and the repeat interval are 900000 ms, fifteen minutes.
            var listener = new BackgroundSaveAlarmListener(MILLISECONDS_FIFTEEN_MINUTES, MILLISECONDS_FIFTEEN_MINUTES);
            if (intent.Action == null)
            {
                var prefs = context.GetSharedPreferences(BackgroundSaveService.NAME, FileCreationMode.Private);
                prefs.Edit().PutLong(BackgroundSaveService.LAST_ALARM, DateTime.UtcNow.MillisecondsSince1970()).Commit(); //dont use apply, the register persistance may not happen
                listener.SendWakefulWork(context);
            }
            else
            {
                BackgroundSaveService.ScheduleAlarm(listener, context, true);
            }
        }
    }
}
