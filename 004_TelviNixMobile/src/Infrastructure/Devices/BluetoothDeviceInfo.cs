/*
 * Describes a remote device reached over Bluetooth by name and address, and creates a Bluetooth
 * printer connection provider bound to that address.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Infrastructure.Devices
{
    public class BluetoothDeviceInfo : IRemoteDevice
    {
        public BluetoothDeviceInfo(string name, string address)
        {
            this.Name = name;
            this.Address = address;
        }

        public string Address { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Kept out of JSON because it is computed from Name and Address as "Name (Address)".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual string Description
        {
            get { return $"{Name} ({Address})"; }
        }

        public IPrinterConnectionProvider CreateConnectionProvider(IAdapter adapter)
        {
            // The connection uses only the address; the name serves display.
            return new BluetoothPrinterConnectionProvider(adapter, this.Address);
        }
    }
}
