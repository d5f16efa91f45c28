/*
 * Lets ScheduleAlarm delegate alarm registration, the queued work and the staleness limit used
 * before rescheduling.
 */
using Android.App;
using Android.Content;

namespace TelviNix.Mobile.UI.Droid.Services
{
    public interface IAlarmListener
    {
        void ScheduleAlarms(AlarmManager manager, PendingIntent pendingIntent, Context context);
        void SendWakefulWork(Context context);
        long GetMaxAge();
    }
}
