/*
 * Speech recognition service: start and stop listening, receive recognized speech through an
 * event, and dispose asynchronously.
 */
namespace TelviNix.Mobile.Core.Services.VoiceEntry;

public interface ISpeechToTextService
{
    event EventHandler<SpeechRecognizedEventArgs> OnSpeechRecognized;
    string AdapterName { get; set; }
    Task StartListening();
    Task StopListening();
    Task DisposeService();
}
