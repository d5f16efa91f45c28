// Stand-in for Android.Speech. The host has no speech recognition service, so IsRecognitionAvailable
// is false; a recognizer made anyway reports ERROR_CLIENT when asked to listen.
using Android.Content;
using Android.OS;

namespace Android.Speech
{
    public partial class SpeechRecognizer : Java.Lang.Object
    {
        public const string ResultsRecognition = "results_recognition";

        private IRecognitionListener listener;

        private SpeechRecognizer()
        {
        }

        public static bool IsRecognitionAvailable(Context context) => false;

        public static SpeechRecognizer CreateSpeechRecognizer(Context context) => new SpeechRecognizer();

        public void SetRecognitionListener(IRecognitionListener listener) => this.listener = listener;

        public void StartListening(Intent recognizerIntent) => listener?.OnError(SpeechRecognizerError.Client);

        public void StopListening()
        {
        }

        public void Cancel()
        {
        }

        public void Destroy() => listener = null;
    }

    public partial interface IRecognitionListener
    {
        void OnReadyForSpeech(Bundle @params);
        void OnBeginningOfSpeech();
        void OnRmsChanged(float rmsdB);
        void OnBufferReceived(byte[] buffer);
        void OnEndOfSpeech();
        void OnError(SpeechRecognizerError error);
        void OnResults(Bundle results);
        void OnPartialResults(Bundle partialResults);
        void OnEvent(int eventType, Bundle @params);
    }

    public enum SpeechRecognizerError
    {
        NetworkTimeout = 1,
        Network = 2,
        Audio = 3,
        Server = 4,
        Client = 5,
        SpeechTimeout = 6,
        NoMatch = 7,
        RecognizerBusy = 8,
        InsufficientPermissions = 9,
    }

    public static partial class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraLanguagePreference = "android.speech.extra.LANGUAGE_PREFERENCE";
        public const string ExtraSupportedLanguages = "android.speech.extra.SUPPORTED_LANGUAGES";
    }
}
