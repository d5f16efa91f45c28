/*
 * Creates printer connections and says, with a prompt text, when connectivity is unavailable.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPrinterConnectionProvider
{
    bool IsConnectivityUnavailable { get; }
    string ConnectivityUnavailablePrompt { get; }
    IDeviceConnection CreateConnection();
}
