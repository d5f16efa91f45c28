using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Assets of one product code counted without being scanned. UniqueId tells two entries apart
    /// even when every other value is the same.
    /// </summary>
    public class NotScannedAssetEntry : AssetEntryBase, IProductCodeQuantity
    {
        public Guid UniqueId { get; set; } = Guid.NewGuid();
        public int Quantity { get; set; }
        public OrderItemOwnerFlag OrderItemOwnerFlag { get; set; }
        public string LotNumber { get; set; }
        public List<LotNumberWithDecimalQuantity> LotNumberWithQuantity { get; set; }
        public bool IsIneligibleForLotNumbers { get; set; }

        [JsonIgnore]
        public bool HasQuantity => Quantity > 0;

        [JsonIgnore]
        public override string DisplayDirection => GetDirection();

        [JsonIgnore]
        public override string DisplayName => ItemProductCode;

        [JsonIgnore]
        public override int DisplayQuantity => Quantity;

        /// <summary>
        /// Same product code and same owner flag (both missing counts as the same).
        /// </summary>
        public bool MatchesProductCodeAndOwnerFlag(NotScannedAssetEntry other)
        {
            return other != null
                   && ProductCode?.Id == other.ProductCode?.Id
                   && OrderItemOwnerFlag?.Id == other.OrderItemOwnerFlag?.Id;
        }
    }
}
