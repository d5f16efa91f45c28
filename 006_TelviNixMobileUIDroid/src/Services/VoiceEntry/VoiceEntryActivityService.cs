/*
 * Connects the voice-entry engine to the controls of one activity. Field names key into
 * controlsMap, and each operation looks up the LabelValueControlPair for a name and then runs
 * control work on the UI thread through RunOnUiThread. The service tracks the currently active
 * field and the last active field so that later calls can deactivate them. Listening-mode
 * toggling, field refresh and volume-button navigation are all callbacks supplied by the owning
 * activity. Reads and writes of values block the caller until the UI thread has run them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry
{
    public class VoiceEntryActivityService
    {
        private readonly BaseActivity activity;

        private readonly IVoiceEntryManagementAdapter managementAdapter;
        /// <summary>
        /// Not readonly, because UpdateVoiceEnabledControlMap swaps the whole map when the screen's
        /// fields change.
        /// </summary>
        private Dictionary<string, LabelValueControlPair> controlsMap;
        private readonly Action refreshVoiceEnabledFields;
        private readonly Func<bool> navigateToPreviousFieldWithVolButton;
        private readonly Func<bool> navigateToNextFieldWithVolButton;
        private readonly Func<Task<bool>> navigateToNextScreenWithVolButton;
        private readonly Func<Task<bool>> navigateToPreviousScreenWithVolButton;

        /// <summary>
        /// Set by SetActiveVoiceEntryFieldTo and cleared by ClearActiveVoiceEntryField. These hold
        /// no reference to the map, so they survive a map swap.
        /// </summary>
        private IVoiceEntryEnabledLabelControl activeLabelControl;
        private IVoiceEntryEnabledValueControl activeValueControl;
        private IVoiceEntryEnabledLabelControl lastActiveLabelControl;

        /// <summary>
        /// toggleListeningMode is not stored. It is handed straight to the management adapter,
        /// which owns it from then on.
        /// </summary>
        public VoiceEntryActivityService(BaseActivity activity,
            IVoiceEntryManagementAdapter managementAdapter, 
            Dictionary<string, LabelValueControlPair> controlsMap,
            Func<Task> toggleListeningMode,
            Action refreshVoiceEnabledFields,
            Func<bool> navigateToPreviousFieldWithVolButton,
            Func<bool> navigateToNextFieldWithVolButton,
            Func<Task<bool>> navigateToPreviousScreenWithVolButton,
            Func<Task<bool>> navigateToNextScreenWithVolButton)
        {
            this.activity = activity;
            this.managementAdapter = managementAdapter;
            this.controlsMap = controlsMap;
            this.refreshVoiceEnabledFields = refreshVoiceEnabledFields;
            this.navigateToPreviousFieldWithVolButton = navigateToPreviousFieldWithVolButton;
            this.navigateToNextFieldWithVolButton = navigateToNextFieldWithVolButton;
            this.navigateToPreviousScreenWithVolButton = navigateToPreviousScreenWithVolButton;
            this.navigateToNextScreenWithVolButton = navigateToNextScreenWithVolButton;
            
            this.managementAdapter.ToggleListeningMode = toggleListeningMode;
        }

        /// <summary>
        /// The refresh callback runs after the swap, so it sees the new map.
        /// </summary>
        public void UpdateVoiceEnabledControlMap(Dictionary<string, LabelValueControlPair> voiceEnabledControlMap)
        {
            controlsMap = voiceEnabledControlMap;
            refreshVoiceEnabledFields?.Invoke();
        }

        public void SetVoiceEntryInstructions(string instructions)
        {
            activity.RunOnUiThread(() => managementAdapter.SetVoiceEntryInstructions(instructions));
        }

        public void SetActiveVoiceEntryFieldTo(string fieldName)
        {
            // Only this method and SetLastActiveVoiceEntryFieldTo trim the name. " Weight "
            // matches "Weight" here, but not in SetFieldValueFromVoiceEntry,
            // ClearFieldValueUsingVoiceEntry or IsFieldPopulated.
            fieldName = fieldName.Trim();

            // An unknown name leaves the active field unchanged, including any field activated
            // earlier.
            if (!controlsMap.TryGetValue(fieldName, out var controlPair))
            {
                return;
            }

            // The active fields are recorded at once, before the queued UI activation has run.
            activeValueControl = controlPair.ValueControl;
            activeLabelControl = controlPair.LabelControl;

            activity.RunOnUiThread(() =>
            {
                controlPair.ValueControl?.ActivateForVoiceEntry();
                controlPair.LabelControl?.ActivateForVoiceEntry();
            });
        }

        public void SetLastActiveVoiceEntryFieldTo(string fieldName)
        {
            fieldName = fieldName.Trim();

            if (!controlsMap.TryGetValue(fieldName, out var controlPair))
            {
                return;
            }

            // The previous last-active label is replaced without being deactivated.
            // ClearLastActiveVoiceEntryField only reaches the latest one.
            lastActiveLabelControl = controlPair.LabelControl;

            activity.RunOnUiThread(() =>
            {
                lastActiveLabelControl?.SetAsLastActiveField();
            });
        }

        /// <summary>
        /// An empty name and an unknown name give different localised failures, and the unknown
        /// case includes the name in its message. For a known field, the value control validates
        /// using the pair's FieldValidationType.
        /// </summary>
        public VoiceEntrySetValueResult SetFieldValueFromVoiceEntry(string fieldName, string fieldValue)
        {
            if (fieldName.IsNullOrEmpty())
            {
                return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryUnableToFindFieldError);
            }

            if (!controlsMap.TryGetValue(fieldName, out var controlPair))
            {
                return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryUnableToFindFieldX0Error.FormatUsing(fieldName));
            }

            var valueControl = controlPair.ValueControl;
            var result = new TaskCompletionSource<VoiceEntrySetValueResult>();

            // RunOnUiThread runs the action inline when already on the UI thread; from a
            // background thread it is only queued, so the caller waits for the control's result.
            activity.RunOnUiThread(() =>
            {
                // If the pair has no value control, the result is null rather than a failure.
                result.SetResult(valueControl?.SetValue(fieldValue, controlPair.FieldValidationType));
            });

            return result.Task.Result;
        }

        public void ClearFieldValueUsingVoiceEntry(string fieldName)
        {
            if (fieldName.IsNullOrEmpty())
            {
                return;
            }

            if (!controlsMap.TryGetValue(fieldName, out var controlPair))
            {
                return;
            }

            var valueControl = controlPair.ValueControl;

            activity.RunOnUiThread(() => {
                valueControl?.ClearValue();
            });
        }

        /// <summary>
        /// Returns false for an empty name, an unknown name, or a pair without a value control.
        /// </summary>
        public bool IsFieldPopulated(string fieldName)
        {
            if (fieldName.IsNullOrEmpty())
            {
                return false;
            }

            if (!controlsMap.TryGetValue(fieldName, out var controlPair))
            {
                return false;
            }

            var valueControl = controlPair.ValueControl;
            var isPopulated = new TaskCompletionSource<bool>();

            // Same timing as setting a value: off the UI thread the caller waits until the
            // control is read.
            activity.RunOnUiThread(() =>
            {
                isPopulated.SetResult(valueControl?.IsPopulated ?? false);
            });

            return isPopulated.Task.Result;
        }

        public void ClearActiveVoiceEntryField()
        {
            // The controls are copied to locals so that the queued deactivation still reaches them
            // after the fields are nulled below.
            var valueControl = activeValueControl;
            var labelControl = activeLabelControl;

            activity.RunOnUiThread(() =>
            {
                valueControl?.DeactivateFromVoiceEntry();
                labelControl?.DeactivateFromVoiceEntry();
            });

            activeValueControl = null;
            activeLabelControl = null;
        }

        public void ClearLastActiveVoiceEntryField()
        {
            var labelControl = lastActiveLabelControl;

            activity.RunOnUiThread(() =>
            {
                // The lambda uses the control captured before the field is nulled below.
                labelControl?.DeactivateFromVoiceEntry();
            });

            lastActiveLabelControl = null;
        }
        
        public void SetVoiceEntryActiveStateTo(bool isListeningMode)
        {
            activity.RunOnUiThread(() =>
            {
                managementAdapter.SetVoiceEntryActiveStateTo(isListeningMode);
            });
        }

        /// <summary>
        /// KnownValues shares the pair's list instance. LaunchesNewScreen is true only for dropdown
        /// value controls, and IsFreeFormatTextInput only for edit-text value controls.
        /// </summary>
        public static VoiceEntryEnabledField MapVoiceEntryFieldFrom(KeyValuePair<string, LabelValueControlPair> controlMapEntry)
        {
            return new VoiceEntryEnabledField
            {
                FieldName = controlMapEntry.Key,
                ValidationType = controlMapEntry.Value.FieldValidationType,
                KnownValues = controlMapEntry.Value.KnownEntries,
                LaunchesNewScreen = controlMapEntry.Value.ValueControl is Widgets.VoiceEntry.VoiceEntryEnabledDropdown,
                IsFreeFormatTextInput = controlMapEntry.Value.ValueControl is Widgets.VoiceEntry.VoiceEntryEnabledEditText
            };
        }

        /// <summary>
        /// Returns false when the activity gave no callback, so the volume key is reported as not
        /// handled.
        /// </summary>
        public bool HandleNavigateToPreviousFieldWithVolButton() => navigateToPreviousFieldWithVolButton?.Invoke() ?? false;

        public bool HandleNavigateToNextFieldWithVolButton() => navigateToNextFieldWithVolButton?.Invoke() ?? false;

        /// <summary>
        /// Returns false without awaiting anything when no callback was supplied. Otherwise it
        /// returns the callback's awaited result.
        /// </summary>
        public async Task<bool> HandleNavigateToPreviousScreenWithVolButton() =>
            navigateToPreviousScreenWithVolButton != null && await navigateToPreviousScreenWithVolButton.Invoke();

        public async Task<bool> HandleNavigateToNextScreenWithVolButton() =>
            navigateToNextScreenWithVolButton != null && await navigateToNextScreenWithVolButton.Invoke();
    }
}
