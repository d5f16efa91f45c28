/*
 * Extends the voice-entry control contract with marking itself the last active field.
 */
namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

public interface IVoiceEntryEnabledLabelControl : IVoiceEntryEnabledControl
{
    void SetAsLastActiveField();
}
