/*
 * Describes a single valve entry and builds its secondary display line from the chosen valve and
 * connection options. Clone gives a separate entry object with the same values.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents a single, arbitrary valve entry (valve number, valve camera serial number).
    /// </summary>
    public class ValveEntry
    {
        public int ValveNumber { get; set; }
        public string SerialNumber { get; set; }
        public CustomAssetInfoOption ValveType { get; set; }
        public CustomAssetInfoOption ConnectionType { get; set; }
        public CustomAssetInfoOption Manufacturer { get; set; }
        public DateTime? ManufactureDate { get; set; }
        public bool HasInvalidValveType { get; set; }

        /// <summary>
        /// Valid only when a valve type is chosen and the invalid flag is not set.
        /// </summary>
        [JsonIgnore]
        public bool HasValidValveType => ValveType != null && !HasInvalidValveType;

        [JsonIgnore]
        private string ValveTypeDescription => ValveType?.DisplayName;

        [JsonIgnore]
        private string ConnectionTypeDescription => ConnectionType is null ? null : $"({ConnectionType.DisplayName})";

        [JsonIgnore]
        public string SecondaryText
        {
            get
            {
                if (HasValidValveType == false)
                {
                    return LocalizableStrings.WarningValidValveTypeRequired;
                }
                // Reached only with a non-null ValveType. For example, a valve type named Ball
                // with connection NPT gives Ball (NPT), and a missing connection gives Ball
                // followed by a space.
                return ValveTypeDescription + " " + ConnectionTypeDescription;
            }
        }

        /// <summary>
        /// Copies each stored property; the option properties are assigned as they are, not cloned
        /// here.
        /// </summary>
        public ValveEntry Clone()
        {
            return new ValveEntry()
            {
                ValveNumber = this.ValveNumber,
                SerialNumber = this.SerialNumber,
                ValveType = this.ValveType,
                ConnectionType = this.ConnectionType,
                Manufacturer = this.Manufacturer,
                ManufactureDate = this.ManufactureDate,
                HasInvalidValveType = this.HasInvalidValveType
            };
        }
    }
}
