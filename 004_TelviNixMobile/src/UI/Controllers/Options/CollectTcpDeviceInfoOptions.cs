/*
 * Gives a TCP device entry screen its title and an initial device to start from.
 */
using TelviNix.Mobile.Infrastructure.Devices;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectTcpDeviceInfoOptions : IControllerOptions
{
    public TcpDeviceInfo InitialDevice { get; set; }
    public string Title { get; set; }
}
