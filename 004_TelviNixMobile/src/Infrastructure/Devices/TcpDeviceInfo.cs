/*
 * Describes a printer reached over TCP by IP address and port, shows them as "address:port", and
 * creates a TCP printer connection provider for them.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Adapters;
using loc = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Infrastructure.Devices
{
    public class TcpDeviceInfo : IRemoteDevice
    {
        /// <summary>
        /// Get-only, so the address and port are fixed by the constructor.
        /// </summary>
        public string IpAddress { get; }

        public int Port { get; }

        public TcpDeviceInfo(string ipAddress, int port)
        {
            this.IpAddress = ipAddress;
            this.Port = port;
        }

        /// <summary>
        /// Kept out of JSON because it is derived from IpAddress and Port, as in "address:9100".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual string Description
        {
            get { return $"{this.IpAddress}:{this.Port}"; }
        }

        public IPrinterConnectionProvider CreateConnectionProvider(IAdapter adapter)
        {
            return new TcpPrinterConnectionProvider(adapter, this.IpAddress, this.Port);
        }
    }
}
