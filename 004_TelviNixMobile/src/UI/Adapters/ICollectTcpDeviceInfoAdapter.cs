/*
 * Modal for entering a TCP device's IP address and port, with a warning message.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectTcpDeviceInfoAdapter : IModalAdapter
{
    Input<string> IpAddress { set; }
    Input<string> PortNumber { set; }
    string WarningMessage { set; }
}
