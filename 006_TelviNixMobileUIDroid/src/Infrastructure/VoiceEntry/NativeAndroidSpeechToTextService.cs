/*
 * Android speech-to-text service built on SpeechRecognizer. The constructor creates the
 * recognizer, a free-form single-result intent for the device locale, and a
 * NativeAndroidSpeechRecognitionListener that calls back into ProcessSpeechRecognized and
 * RestartListening. StartListening and StopListening drive the recognizer. When the
 * MuteSystemSoundDuringVoiceEntry toggle is on, they also mute and restore the system sound
 * stream, a step that restarts skip. When recognition is unavailable, the recognizer, intent and
 * audio manager stay null and the calls only log.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Media;
using Stream = Android.Media.Stream;
using Android.Speech;
using Java.Util;
using TelviNix.Mobile.Core.Services.VoiceEntry;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.VoiceEntry
{
    public class NativeAndroidSpeechToTextService : BaseSpeechToTextService
    {
        private readonly SpeechRecognizer speechRecognizer;
        private readonly Intent speechRecognizerIntent;
        private readonly NativeAndroidSpeechRecognitionListener recognitionListener;
        private readonly AudioManager audioManager;
        private readonly ILogger logger;

        /// <summary>
        /// Read once from the feature toggles at construction.
        /// </summary>
        private readonly bool muteSystemSoundDuringVoiceEntry;

        /// <summary>
        /// True between a start and a stop. RestartListening does nothing while it is false, which
        /// ends the listener's restart loop after StopListening.
        /// </summary>
        private bool isListening = false;
        private bool isRestarting = false;
        /// <summary>
        /// Remembers whether the system stream was already muted at start, so stopping does not
        /// unmute a stream that was muted elsewhere.
        /// </summary>
        private bool isSoundOriginallyMuted;
        private readonly object restartLock = new object(); // Lock object for synchronization

        public NativeAndroidSpeechToTextService()
        {
            logger = IoC.Resolve<ILogger>();

            var featureToggles = IoC.Resolve<SettingsRepository>().GetFeatureToggles();
            this.muteSystemSoundDuringVoiceEntry = featureToggles.MuteSystemSoundDuringVoiceEntry;

            var context = Android.App.Application.Context;

            // Returning here leaves the recognizer, intent, listener and audioManager null; the
            // methods below check for that.
            if (!SpeechRecognizer.IsRecognitionAvailable(context))
            {
                LogVerbose("Speech recognition is not available on this device.");
                return;
            }

            this.audioManager = (AudioManager)context.GetSystemService(Context.AudioService);

            this.speechRecognizer = SpeechRecognizer.CreateSpeechRecognizer(context);
            this.speechRecognizerIntent = CreateRecognizerIntent();
            this.recognitionListener = new NativeAndroidSpeechRecognitionListener(this);
            this.speechRecognizer.SetRecognitionListener(this.recognitionListener);
        }

        private Intent CreateRecognizerIntent()
        {
            var recognitionIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            recognitionIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            recognitionIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);

            var locale = Locale.Default; // Use the device's default locale
            recognitionIntent.PutExtra(RecognizerIntent.ExtraLanguage, locale);

            // Set additional language preferences
            var localeString = locale.ToString();
            // Applies only to a locale not starting with "en". en-US is added as the language
            // preference and, together with the device locale, as a supported-language list copied
            // into a Java ArrayList for the intent extra. Example: for "fr_FR" the list is fr_FR
            // then en-US.
            if (localeString?.StartsWith("en") == false)
            {
                var preferredLanguages = new System.Collections.Generic.List<string> { localeString, "en-US" };
                recognitionIntent.PutExtra(RecognizerIntent.ExtraLanguagePreference, "en-US");

                var javaList = new Java.Util.ArrayList();
                foreach (var lang in preferredLanguages)
                {
                    javaList.Add(new Java.Lang.String(lang));
                }

                recognitionIntent.PutExtra(RecognizerIntent.ExtraSupportedLanguages, javaList);
            }

            recognitionIntent.PutExtra("calling_package", Android.App.Application.Context.PackageName);

            return recognitionIntent;
        }

        public async override Task StartListening()
        {
            await this.StartListening(false);
        }

        /// <summary>
        /// Muting only on a non-restart start matters. A second MuteSystemBeep while this service
        /// has the stream muted would record it as originally muted, and the final stop would then
        /// leave it muted.
        /// </summary>
        private async Task StartListening(bool isFromRestart)
        {
            LogVerbose($"Voice Service - staring listening. IsFromRestart = {isFromRestart}");

            if (this.speechRecognizer != null && this.speechRecognizerIntent != null)
            {
                this.speechRecognizer.StartListening(this.speechRecognizerIntent);

                LogVerbose($"Voice Service - Started listener. IsFromRestart = {isFromRestart}");

                this.isListening = true;
            }

            if (!isFromRestart)
            {
                this.MuteSystemBeep();
            }

            await Task.CompletedTask; // Actually mark it async in case in future we need awaitable work.
        }

        public async override Task StopListening()
        {
            await this.StopListening(false);
        }

        private async Task StopListening(bool isFromRestart)
        {
            LogVerbose($"Voice Service - stopping listening. IsFromRestart = {isFromRestart}");

            if (this.speechRecognizer != null)
            {
                // Cleared before stopping, so any RestartListening call made after this sees it
                // false and exits.
                this.isListening = false;
                this.speechRecognizer.StopListening();
            }

            if (!isFromRestart)
            {
                // Restore the speech assist sound
                this.UnmuteSystemBeep();
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Cancels and destroys the recognizer and disposes the listener. The mute state and
        /// isListening are left as they are.
        /// </summary>
        public async override Task DisposeService()
        {
            if (this.speechRecognizer != null)
            {
                this.speechRecognizer.Cancel();
                this.speechRecognizer.Destroy();
            }

            if (this.recognitionListener != null)
            {
                this.recognitionListener.Dispose();
            }

            await Task.CompletedTask;
        }

        public void ProcessSpeechRecognized(string text)
        {
            base.RaiseSpeechRecognized(text);
        }

        /// <summary>
        /// Stops and starts the recognizer without touching the mute state. The lock guards only
        /// the isRestarting check-and-set, so a second call made while one is running exits. The
        /// finally block clears the flag even if stop or start throws.
        /// </summary>
        public async Task RestartListening()
        {
            if (this.isListening == false)
            {
                LogVerbose("++++++ RestartListening: isListening is false, exiting");
                return;
            }

            lock (this.restartLock)
            {
                if (this.isRestarting)
                {
                    LogVerbose("++++++ RestartListening: isRestarting is true, exiting");
                    return;
                }

                this.isRestarting = true;
                LogVerbose("++++++ RestartListening: Setting isRestarting to true");
            }

            try
            {
                await this.StopListening(true);
                await this.StartListening(true);
            }
            finally
            {
                lock (this.restartLock)
                {
                    LogVerbose("++++++ RestartListening: Setting isRestarting to false");
                    this.isRestarting = false;
                }
            }
        }

        /// <summary>
        /// Example with the toggle on: if the stream is audible at start, false is recorded and the
        /// stream is muted, and StopListening later unmutes it. If it was already muted, neither
        /// start nor stop changes it.
        /// </summary>
        private void MuteSystemBeep()
        {
            if (!this.muteSystemSoundDuringVoiceEntry)
            {
                return;
            }
            this.isSoundOriginallyMuted = this.audioManager?.IsStreamMute(Stream.System) ?? false;

            if (this.isSoundOriginallyMuted == true)
            {
                return;
            }

            this.audioManager?.AdjustStreamVolume(Stream.System, Adjust.Mute, 0);
        }

        private void UnmuteSystemBeep()
        {
            if (!this.muteSystemSoundDuringVoiceEntry)
            {
                return;
            }
            if (this.isSoundOriginallyMuted == true)
            {
                return;
            }

            this.audioManager?.AdjustStreamVolume(Stream.System, Adjust.Unmute, 0);
        }

        /// <summary>
        /// Prefixes each message with the AdapterName.
        /// </summary>
        private void LogVerbose(string message)
        {
            logger.Verbose($"Adapter: {this.AdapterName} {message}");
        }
    }
}
