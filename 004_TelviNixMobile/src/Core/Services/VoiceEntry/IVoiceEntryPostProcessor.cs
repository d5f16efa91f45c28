/*
 * Turns recognized speech text into an entry value, given candidate choices.
 */
namespace TelviNix.Mobile.Core.Services.VoiceEntry;

public interface IVoiceEntryPostProcessor
{
    string ProcessVoiceEntry(string inputText, List<string> choices);
}
