/*
 * A remote device that builds a printer connection provider bound to a UI adapter.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IRemoteDevice
{
    IPrinterConnectionProvider CreateConnectionProvider(IAdapter adapter);
}
