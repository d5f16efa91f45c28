/*
 * Describes a bulk tank asset with its identifiers, capacity, product code and holder, plus two
 * computed flags that are left out of JSON.
 */
using Newtonsoft.Json;
using System;
using StringComparison = System.StringComparison;

namespace TelviNix.Mobile.Models
{
    public class BulkTank
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int? MaxCapacity { get; set; }
        public string HolderStr { get; set; }
        public ProductCode ProductCode { get; set; }
        public UnitOfMeasure MaxCapacityUnitOfMeasure { get; set; }

        /// <summary>
        /// A tank whose Id is 0 or negative is treated as not yet known.
        /// </summary>
        [JsonIgnore] public bool IsKnownAsset { get { return Id > 0; } }
        /// <summary>
        /// Compares HolderStr with the literal IN-HOUSE ignoring case, so in-house also matches,
        /// and a null HolderStr gives false.
        /// </summary>
        [JsonIgnore] public bool IsInHouse => string.Equals(HolderStr, "IN-HOUSE", StringComparison.InvariantCultureIgnoreCase);
    }
}
