/*
 * Extends the voice-entry control contract with a value: check whether it is populated, set it
 * from text under a validation type, or clear it.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

public interface IVoiceEntryEnabledValueControl : IVoiceEntryEnabledControl
{
    bool IsPopulated { get; }
    VoiceEntrySetValueResult SetValue(string text, VoiceEntryFieldValidationTypes validationType);
    void ClearValue();
}
