/*
 * One asset's data: TrackNum and serial number, and the ids of its holder, location, ownership,
 * use state and product code. It also holds lot, expiry, status, volume and quantity details.
 * Newtonsoft attributes control which members are serialized.
 */
using System;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class Asset
    {
        public int Id { get ; set ; }
        public string HolderStr { get ; set ; }
        public int HolderId { get ; set ; }
        public string TrackNum { get ; set ; }
        public string SerialNumber { get ; set ; }
        public int? ProductCodeId { get ; set ; }
        public int? OrderItemOwnerFlagId { get ; set ; }
        public int LocationId { get ; set ; }
        public int OwnershipId { get ; set ; }
        public int? OwnerHolderId { get ; set ; }
        public int UseStateId { get ; set ; }
        public string LotNumber { get ; set ; }
        public DateTime? ExpDate { get ; set ; }
        public bool IsContainer { get ; set ; }
        public AssetStatus Status { get ; set ; }
        public bool? PickedAsEmpty { get ; set ; }
        public Measurement Volume { get ; set ; }
        public string PackQuantity { get ; set ; }
        public string BundleQuantity { get ; set ; }
        public bool? HasTruckLoadRecord { get ; set ; }

        /// <summary>
        /// Any Id of zero or less counts as unknown, so a new Asset with the default Id 0 reports
        /// false. JSON skips it because it is derived.
        /// </summary>
        [JsonIgnore]
        public bool IsKnownAsset => Id > 0;
    }
}
