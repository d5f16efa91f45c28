/*
 * Carries one recognized speech text to event handlers; the text is set once, at construction.
 */
using System;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class SpeechRecognizedEventArgs : EventArgs
    {
        public string RecognizedText { get; }

        public SpeechRecognizedEventArgs(string recognizedText)
        {
            RecognizedText = recognizedText;
        }
    }
}
