/*
 * Adapts a DropdownComponent to the voice-entry value-control contract. Activation opens the
 * dropdown list, and populated means an item is selected. SetValue reports success without
 * touching the dropdown, and ClearValue and DeactivateFromVoiceEntry do nothing.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    public class VoiceEntryEnabledDropdown : IVoiceEntryEnabledValueControl
    {
        private readonly DropdownComponent dropdown;

        public VoiceEntryEnabledDropdown(DropdownComponent dropdown)
        {
            this.dropdown = dropdown;
        }

        /// <summary>
        /// The method returns before the list has finished opening, so callers get no completion
        /// signal or error from it.
        /// </summary>
        public async void ActivateForVoiceEntry()
        {
            await dropdown.OpenDropdownListView(true, true);
        }

        public void DeactivateFromVoiceEntry()
        {
        }

        public VoiceEntrySetValueResult SetValue(string text, VoiceEntryFieldValidationTypes validationType)
        {
            return VoiceEntrySetValueResult.Success();
        }

        public void ClearValue()
        {
        }

        public bool IsPopulated => dropdown.SelectedItem != null;
    }
}
