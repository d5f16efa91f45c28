/*
 * Wraps an RfidHardwareScannerType as a selectable item, showing its friendly name and using its
 * integer value as the id; only the scanner type is written to JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Models
{
    public class SelectableRfidHardwareType : ISelectableItem
    {
        public SelectableRfidHardwareType(RfidHardwareScannerType rfidHardwareScannerType)
        {
            ScannerType = rfidHardwareScannerType;
        }
        public RfidHardwareScannerType ScannerType { get; set; }

        [JsonIgnore]
        public int? ItemId => (int) ScannerType;
        [JsonIgnore]
        public string ItemDisplayName => ScannerType.GetFriendlyName();
        [JsonIgnore]
        public string ItemDescription => null;

        /// <summary>
        /// Not materialized: each enumeration creates new wrapper objects, unlike the printer
        /// language list, which is built as a List.
        /// </summary>
        public static IEnumerable<SelectableRfidHardwareType> ValidTypes
            => Enum<RfidHardwareScannerType>.AllItems.Select(ht => new SelectableRfidHardwareType(ht));
    }
}
