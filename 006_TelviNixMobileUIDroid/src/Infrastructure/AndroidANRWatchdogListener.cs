/*
 * Reports watchdog app-not-responding errors as exceptions through the resolved event tracker,
 * skipping them when none resolves.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using Xamarin.ANRWatchDog;
using static Xamarin.ANRWatchDog.ANRWatchDog;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidANRWatchdogListener : IANRListener
{
    public void OnAppNotResponding(ANRError error) =>
        IoC.Resolve<IEventTracker>()?.TrackException(error);
}
