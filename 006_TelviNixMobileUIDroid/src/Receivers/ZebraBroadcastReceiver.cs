/*
 * Listens for the scan-mode toggle broadcast; when that action arrives, it logs it and runs the
 * optional callback supplied at construction. Every other action is ignored.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Receivers;

public class ZebraBroadcastReceiver : BroadcastReceiver
{
    public const string ZebraSwitchScanMode = "com.telvinix.scanner.togglemode";

    private readonly Action? onSwitchMode;
    private readonly ILogger logger;

    public ZebraBroadcastReceiver(ILogger logger, Action? onSwitchMode)
    {
        this.onSwitchMode = onSwitchMode;
        this.logger = logger;
    }

    public override void OnReceive(Context? context, Intent? intent)
    {
        if (intent.Action == ZebraSwitchScanMode)
        {
            this.logger.Verbose("Zebra intent received to toggle scan mode on hardware tag scanner");

            // With a null callback the intent is only logged.
            this.onSwitchMode?.Invoke();
        }
    }
}
