/*
 * Base for speech-to-text adapters: subclasses implement start, stop and dispose, and call
 * RaiseSpeechRecognized with recognized text to notify OnSpeechRecognized subscribers.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public abstract class BaseSpeechToTextService: ISpeechToTextService
    {
        public string AdapterName { get; set; }
        public event EventHandler<SpeechRecognizedEventArgs> OnSpeechRecognized;
        protected void RaiseSpeechRecognized(string text)
        {
            // With no subscribers, the null-conditional skips the call.
            OnSpeechRecognized?.Invoke(this, new SpeechRecognizedEventArgs(text));
        }
        public abstract Task StartListening();
        public abstract Task StopListening();
        public abstract Task DisposeService();
    }
}
