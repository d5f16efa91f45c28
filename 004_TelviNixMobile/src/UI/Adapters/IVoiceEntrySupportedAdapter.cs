/*
 * Contract for screens that accept voice entry. The controller reads the enabled field list and
 * the auto-enable flag, pushes instructions and recognized text, and supplies callbacks for
 * toggling listening, refreshing fields and volume-button moves between fields and screens. Fields
 * are named by string when activating, setting, clearing or checking values, with a separate
 * last-active field.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IVoiceEntrySupportedAdapter : IAdapter
    {
        bool AutoEnableVoiceEntryMic { get; set; }
        /// <summary>
        /// Get-only, so callers cannot replace the list, though the list itself can still be
        /// changed.
        /// </summary>
        List<VoiceEntryEnabledField> VoiceEntryEnabledFields { get; }
        string VoiceEntryInstructions { set; }
        string OriginalVoiceEntryRecognizedText { set; }
        Func<Task> ToggleListeningMode { set; }
        Action RefreshVoiceEnabledFields { set; }
        Func<bool> NavigateToPreviousFieldWithVolButton { set; }
        Func<bool> NavigateToNextFieldWithVolButton { set; }
        Func<Task<bool>> NavigateToPreviousScreenWithVolButton { set; }
        Func<Task<bool>> NavigateToNextScreenWithVolButton { set; }

        void InitializeVoiceEntry(bool isVoiceEntryEnabled);
        void SetVoiceEntryActiveStateTo(bool isListening);
        void ClearActiveVoiceEntryField();
        void SetActiveVoiceEntryFieldTo(string fieldName);
        /// <summary>
        /// Returns a result object instead of nothing, so the caller can inspect the outcome of
        /// each set.
        /// </summary>
        VoiceEntrySetValueResult SetFieldValueFromVoiceEntry(string fieldName, string fieldValue);
        void ClearFieldValueUsingVoiceEntry(string fieldName);
        void SetLastActiveVoiceEntryFieldTo(string fieldName);
        void ClearLastActiveVoiceEntryField();

        bool IsFieldPopulated(string fieldName);
    }
}
