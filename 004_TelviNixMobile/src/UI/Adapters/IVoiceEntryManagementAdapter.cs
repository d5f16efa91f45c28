/*
 * Voice entry control: a toggle callback plus methods setting listening state, instructions and
 * visibility.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IVoiceEntryManagementAdapter
    {
        Func<Task> ToggleListeningMode { set; }
        void SetVoiceEntryActiveStateTo(bool isListeningMode);
        void SetVoiceEntryInstructions(string instructions);
        void SetVisibilityTo(bool visible);
    }
}
