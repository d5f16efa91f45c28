namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// The entries of a screen's debug menu; the screen shows the ones its controller offers.
/// </summary>
public enum DebugMenuOption
{
    Crash,
    SimulateHardwareScan,
    AutomateHardwarescan,
    ScanMultiple,
    SendDebugLog,
    SimulateOffline,
    PreviewZpl,
    CommitLog,
    SendUnsyncedActions,
    ShowPushNotificationInstallationId
}
