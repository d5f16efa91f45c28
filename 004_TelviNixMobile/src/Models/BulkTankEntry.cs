/*
 * Extends an asset entry with bulk delivery data: a volume reading and its unit, a planning flag
 * and the holder string. An entry is built by copying a plain AssetEntry and is then filled from
 * delivery info.
 */
using Newtonsoft.Json;
using StringComparison = System.StringComparison;

namespace TelviNix.Mobile.Models
{
    public class BulkTankEntry : AssetEntry
    {
        public IVolumeReading VolumeReading { get; set; }
        public UnitOfMeasure VolumeUnitOfMeasure { get; set; }
        public bool IsIgnoredInPlanning { get; set; }
        public string HolderStr { get; set; }
        /// <summary>
        /// Same case-insensitive IN-HOUSE test as on BulkTank; a null holder yields false.
        /// </summary>
        [JsonIgnore] public bool IsInHouse => string.Equals(HolderStr, "IN-HOUSE", StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// Copies the listed AssetEntry fields into a new entry and adds the holder; any AssetEntry
        /// member not in this list keeps its default, so a field added to AssetEntry must be added
        /// here to survive the conversion.
        /// </summary>
        public static BulkTankEntry FromAssetEntry(AssetEntry assetEntry, string holderStr)
        {
            return new BulkTankEntry
            {
                AssetId = assetEntry.AssetId,
                Tag = assetEntry.Tag,
                SerialNumber = assetEntry.SerialNumber,
                Volume = assetEntry.Volume,
                OrderItemOwnerFlagId = assetEntry.OrderItemOwnerFlagId,
                IsShip = assetEntry.IsShip,
                ProductCode = assetEntry.ProductCode,
                EnteredAt = assetEntry.EnteredAt,
                UseStateId = assetEntry.UseStateId,
                ExpDate = assetEntry.ExpDate,
                LotNumber = assetEntry.LotNumber,
                IsInContainer = assetEntry.IsInContainer,
                IsFullReturn = assetEntry.IsFullReturn,
                Geolocation = assetEntry.Geolocation,
                HolderStr = holderStr,
                Ownership = assetEntry.Ownership,
                BulkProductCode = assetEntry.BulkProductCode,
                LineNumber = assetEntry.LineNumber
            };
        }

        /// <summary>
        /// Overwrites the reading, unit, planning flag and lot number with the delivery info
        /// values, nulls included.
        /// </summary>
        public void UpdateWith(UI.Controllers.Models.BulkDeliveryInfo bulkDeliveryInfo)
        {
            VolumeReading = bulkDeliveryInfo.VolumeReading;
            VolumeUnitOfMeasure = bulkDeliveryInfo.UnitOfMeasure;
            IsIgnoredInPlanning = bulkDeliveryInfo.IsIgnoredInPlanning;
            LotNumber = bulkDeliveryInfo.LotNumber;
        }

        public string ItemNumberForBulkFills { get; set; }
    }
}
