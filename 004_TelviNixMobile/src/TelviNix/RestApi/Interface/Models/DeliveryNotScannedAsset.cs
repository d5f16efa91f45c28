/*
 * Records assets of one product code delivered and returned without scanning, with asset type,
 * billing code, lot number, position, volume details and an optional line number.
 */
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryNotScannedAsset
    {
        /// <summary>
        /// Volumes starts empty, so a new entry never has a null list.
        /// </summary>
        public DeliveryNotScannedAsset()
        {
            Volumes = new List<DeliveryNotScannedVolume>();
        }

        public DeliveryAssetType AssetType { get; set; }
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int QuantityDelivered { get; set; }
        public int QuantityReturned { get; set; }
        public string BillingCode { get; set; }
        public Geolocation Geolocation { get; set; }
        /// <summary>
        /// A flag kept apart from QuantityReturned; nothing here derives one from the other, so
        /// senders set both.
        /// </summary>
        public bool IsFullReturn { get; set; }
        public string LotNumber { get; set; }
        public List<DeliveryNotScannedVolume> Volumes { get; set; }
        /// <summary>
        /// Decimal and nullable, so an entry may carry no line number.
        /// </summary>
        public decimal? LineNumber { get; set; }
    }
}
