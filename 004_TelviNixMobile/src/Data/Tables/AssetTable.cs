/*
 * Row mapping for the Assets table, one row per asset. It holds holder, product code, location,
 * ownership and use-state ids, plus lot, expiry, volume and quantity details.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Assets")]
    public class AssetTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string HolderStr { get; set; }
        public int HolderId { get; set; }
        /// <summary>
        /// A nullable owner holder id, kept apart from the required HolderId.
        /// </summary>
        public int? OwnerHolderId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int ProductCodeId { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public int LocationId { get; set; }
        public int OwnershipId { get; set; }
        public int UseStateId { get; set; }
        /// <summary>
        /// The expiry date is stored as a string, and nothing here parses it.
        /// </summary>
        public string ExpDate { get; set; }
        public string LotNumber { get; set; }
        /// <summary>
        /// Status is a single byte, so its values lie between 0 and 255.
        /// </summary>
        public byte Status { get; set; }
        public bool? PickedAsEmpty { get; set; }
        public decimal? Volume { get; set; }
        public int? VolumeUnitOfMeasureId { get; set; }
        public string PackQuantity { get; set; }
        public string BundleQuantity { get; set; }
        public bool? HasTruckLoadRecord { get; set; }
    }
}
