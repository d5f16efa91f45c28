/*
 * Provides TCP connections to one fixed printer address and port through the adapter. Connectivity
 * counts as unavailable whenever the network reports offline, and a localized prompt is offered
 * for that case.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Infrastructure.Printing
{
    public class TcpPrinterConnectionProvider : IPrinterConnectionProvider
    {
        private readonly IAdapter adapter;
        private readonly string ipAddress;
        private readonly int port;
        private readonly INetworkStatusProvider networkStatusProvider;

        public TcpPrinterConnectionProvider(IAdapter adapter, string ipAddress, int port)
        {
            this.adapter = adapter;
            this.ipAddress = ipAddress;
            this.port = port;
            // Network status is resolved once at construction; IsConnectivityUnavailable reads its
            // offline flag each time it is accessed.
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        public bool IsConnectivityUnavailable => networkStatusProvider.IsOffline;

        public string ConnectivityUnavailablePrompt => LocalizableStrings.NetworkConnectionRequired;

        /// <summary>
        /// A new connection is requested from the adapter on every call.
        /// </summary>
        public IDeviceConnection CreateConnection()
        {
            return adapter.GetTcpConnection(ipAddress, port);
        }
    }
}
