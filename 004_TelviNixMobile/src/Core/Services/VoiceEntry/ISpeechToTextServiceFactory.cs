/*
 * Creates speech-to-text service instances for voice entry.
 */
namespace TelviNix.Mobile.Core.Services.VoiceEntry;

public interface ISpeechToTextServiceFactory
{
    ISpeechToTextService CreateSpeechToTextService();
}
