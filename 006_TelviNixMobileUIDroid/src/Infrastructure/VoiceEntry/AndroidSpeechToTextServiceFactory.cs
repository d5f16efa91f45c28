/*
 * Returns a new NativeAndroidSpeechToTextService on every call, so each caller gets its own
 * recognizer setup.
 */
using TelviNix.Mobile.Core.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.VoiceEntry
{
    public class AndroidSpeechToTextServiceFactory : ISpeechToTextServiceFactory
    {
        public ISpeechToTextService CreateSpeechToTextService()
        {
            return new NativeAndroidSpeechToTextService();
        }
    }
}
