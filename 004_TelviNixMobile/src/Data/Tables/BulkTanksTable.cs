/*
 * Row mapping for BulkTanks, linking an asset id to its track number, cross reference, holder
 * string and capacity.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("BulkTanks")]
    public class BulkTanksTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int MaxCapacity { get; set; }
        public string HolderStr { get; set; }
        /// <summary>
        /// The type, product code and capacity unit ids are nullable and may be absent.
        /// </summary>
        public int? AssetTypeId { get; set; }
        public int? ProductCodeId { get; set; }
        public int? MaxCapacityUnitOfMeasure { get; set; }
    }
}
