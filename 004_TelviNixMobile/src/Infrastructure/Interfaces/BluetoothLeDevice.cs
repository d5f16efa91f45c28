/*
 * Holds a Bluetooth LE device's address and name; DisplayName shows "Name (Address)" when a name
 * is set, otherwise only the address, and is left out of JSON.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public class BluetoothLeDevice
    {
        public string Address { get; set; }
        public string Name { get; set; }

        [JsonIgnore]
        public string DisplayName => Name.HasValue() ? $"{Name} ({Address})" : Address;
    }
}
