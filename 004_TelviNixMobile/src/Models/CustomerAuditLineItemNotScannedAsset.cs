/*
 * One row that stands for all non-scanned expected assets and carries only quantities. It counts
 * as missing but is never selectable, found or a surprise find.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditLineItemNotScannedAsset : ICustomerAuditLineItemAsset
    {
        public int MissingQuantity { get; set; }
        public int ExpectedQuantity { get; set; }

        [JsonIgnore]
        public bool IsSurpriseFind => false;

        [JsonIgnore]
        public bool IsSelectable => false;

        [JsonIgnore]
        public bool IsExpected => false;

        [JsonIgnore]
        public bool IsFound => false;

        [JsonIgnore]
        public bool IsOnAction => false;

        [JsonIgnore]
        public bool IsMissing => true;

        /// <summary>
        /// Hidden in Entered mode, and whenever nothing of the quantity is missing.
        /// </summary>
        public bool ShouldDisplayFor(AuditAssetListMode mode) => mode == AuditAssetListMode.Missing && MissingQuantity > 0;
    }
}
