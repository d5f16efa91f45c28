/*
 * Declares the app settings modal. The controller sets display values, per-section Show flags and
 * click callbacks, and uses ShowListPrompt to offer a choice from a list. RefreshSettings asks the
 * view to redraw after values change. Every value property is set-only, so the view reports
 * changes only through the callbacks.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAppSettingsAdapter : IModalAdapter
{
    string FontSize { set; }
    string DistanceUom { set; }
    bool ShowDistanceUom { set; }
    bool VibrateEnabled { set; }
    bool RequireWifiForPhotoUploads { set; }
    string PreferredScanMethod { set; }
    string EnvironmentName { set; }
    string Version { set; }
    bool IsVoiceEntryMicAutoEnabled { set; }
    bool AutoAdvanceToNextFieldVoiceEntry { set; }
    bool UseVolumeButtonsForVoiceNavigation { set; }
    /// <summary>
    /// The Show flags are separate booleans, so the controller decides each section's visibility
    /// independently of the values it sets.
    /// </summary>
    bool ShowChangeEnvironmentMessage { set; }
    bool ShowScanSettings { set; }
    bool ShowPreferredScanMethod { set; }
    bool ShowVibrateEnabled { set; }
    bool ShowRequireWifiForPhotoUploads { set; }
    bool ShowRfidOptions { set; }
    bool ShowVoiceEntryOptions { set; }
    Action PreferredScanMethodClicked { set; }
    Action FontSizeClicked { set; }
    Action DistanceUomClicked { set; }
    /// <summary>
    /// Toggle-style callbacks take a bool argument, while the plain click callbacks take none.
    /// </summary>
    Action<bool> VibrateClicked { set; }
    Action<bool> RequireWifiForPhotoUploadsClicked { set; }
    /// <summary>
    /// These three clicks return Task, so the view can await the work they start, unlike the
    /// synchronous Action clicks.
    /// </summary>
    Func<Task> BarcodeScanCheckClicked { set; }
    Func<Task> RfidSettingsClicked { set; }
    Func<Task> DataWedgeSettingsClicked { set; }
    Action EnvironmentClicked { set; }
    Action VersionClicked { set; }
    Action<bool> VoiceEntryMicAutoEnabledClicked { set; }
    Action<bool> AutoAdvanceToNextFieldVoiceEntryClicked { set; }
    Action<bool> UseVolumeButtonsForVoiceNavigationClicked { set; }

    /// <summary>
    /// Each option carries an Id and a display Value, and onItemSelected receives a single string
    /// for the choice made.
    /// </summary>
    void ShowListPrompt(
        string title,
        (string Id, string Value)[] options,
        Action<string> onItemSelected);
    
    void RefreshSettings();
}
