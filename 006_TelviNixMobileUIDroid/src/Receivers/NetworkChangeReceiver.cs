/*
 * Reacts to connectivity changes by cancelling the background record push while offline. Once
 * online with a valid authentication session, it schedules the push to start after 15 minutes and
 * repeat every 15.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Receivers;

[BroadcastReceiver(
    Permission = "com.telvinix.mono.permissions.networkchangereceiver",
    Exported = false)]
[IntentFilter(new[] { "android.net.conn.CONNECTIVITY_CHANGE" })]
public class NetworkChangeReceiver : BroadcastReceiver
{
    public override void OnReceive(Context? context, Intent? intent)
    {
        var networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        var scheduler = IoC.Resolve<IScheduler>();

        if (networkStatusProvider.IsOffline)
        {
            scheduler.Cancel(ScheduleTasks.BackgroundRecordPush, false);
            return;
        }

        var preferencesManager = IoC.Resolve<IPreferencesManager>();
        // Without a valid session the job is left as it is, neither scheduled nor cancelled.
        if (preferencesManager.AuthenticationSession is null ||
            !preferencesManager.AuthenticationSession.IsValid)
        {
            return;
        }

        scheduler.Schedule(ScheduleTasks.BackgroundRecordPush, startSeconds: 15 * 60, repeatMinutes: 15);
    }
}
