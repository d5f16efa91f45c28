/*
 * Forwards Android speech recognizer callbacks to NativeAndroidSpeechToTextService. A final result
 * passes its first match to the service and restarts listening. End of speech and the NoMatch and
 * SpeechTimeout errors also restart, which keeps recognition going until the service stops
 * listening. Other errors are only logged, and the remaining callbacks do nothing.
 */
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Java.Lang;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.VoiceEntry
{
    public class NativeAndroidSpeechRecognitionListener : Java.Lang.Object, IRecognitionListener
    {
        private readonly NativeAndroidSpeechToTextService speechService;
        private readonly ILogger logger;

        public NativeAndroidSpeechRecognitionListener(NativeAndroidSpeechToTextService service)
        {
            this.speechService = service;

            this.logger = IoC.Resolve<ILogger>();
        }

        /// <summary>
        /// Used when the runtime builds the managed object from a Java handle. speechService is
        /// then null, so every ?. call on it does nothing.
        /// </summary>
        public NativeAndroidSpeechRecognitionListener(nint handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            this.logger = IoC.Resolve<ILogger>();
        }

        public void OnReadyForSpeech(Bundle @params)
        {
        }

        public void OnBeginningOfSpeech()
        {
        }

        public void OnRmsChanged(float rmsdB)
        {
            // RMS (Root Mean Square) refers to the volume/amplitude of the user's speech
        }

        public void OnPartialResults(Bundle results)
        {
        }

        public void OnResults(Bundle results)
        {
            // The intent asks for one result, so the first entry is the one used. A null bundle or
            // an empty list does nothing, not even a restart.
            var matches = results?.GetStringArrayList(SpeechRecognizer.ResultsRecognition);
            if (matches != null && matches.Count > 0)
            {
                string recognizedText = matches[0];
                logger.Verbose($"********************************** Final recognized text: {recognizedText}");

                // The Task returned by RestartListening is not awaited here; that method exits on
                // its own once the service is no longer listening.
                speechService?.ProcessSpeechRecognized(recognizedText);

                // Restart listening after processing results
                speechService?.RestartListening();
            }
        }

        public void OnError([GeneratedEnum] SpeechRecognizerError error)
        {
            logger.Verbose($"@@@@@@@@@@@@@@@@@@@@@@@@Speech recognizer error: {error.ToString()}");

            // Determine if the error is a timeout-related error
            var isTimeoutError = false;

            // Only NoMatch and SpeechTimeout set the flag; the other listed errors and any
            // unlisted value leave it false.
            switch (error)
            {
                case SpeechRecognizerError.NoMatch:
                case SpeechRecognizerError.SpeechTimeout:
                    isTimeoutError = true;
                    break;
                case SpeechRecognizerError.NetworkTimeout:
                case SpeechRecognizerError.Network:
                case SpeechRecognizerError.Audio:
                case SpeechRecognizerError.Server:
                case SpeechRecognizerError.Client:
                case SpeechRecognizerError.RecognizerBusy:
                case SpeechRecognizerError.InsufficientPermissions:
                    break; // Not timeout-related, no restart
            }

            // Restart listening only on timeout-related errors during an active session
            if (isTimeoutError)
            {
                this.speechService?.RestartListening();

                logger.Verbose("Restarting listener due to timeouts and other errors.");
            }
        }

        public void OnEndOfSpeech()
        {
            logger.Verbose("Speech ended.");

            // This restart also runs when results follow. The isListening and isRestarting checks
            // in RestartListening decide whether anything happens.
            this.speechService?.RestartListening();
        }

        public void OnBufferReceived(byte[] buffer) { }

        public void OnEvent(int eventType, Bundle @params) { }
    }
}
