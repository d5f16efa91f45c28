/*
 * Holds one asset from the server's audit status and turns it into display rows. A positive
 * AssetId marks a unique asset, and AssetId zero marks a non-scanned entry whose count sits in
 * Quantity. The extension methods test one action AssetEntry against a set of these assets by
 * calling Matches on each.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditAssetInfo
    {
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public ProductCode ProductCode { get; set; }
        public bool IsExpected { get; set; }
        public bool IsFound { get; set; }
        public bool HasInvalidProductCode { get; set; }
        public int Quantity { get; set; }

        /// <summary>
        /// Negative ids fall under neither IsUnique nor IsNotScannedAsset.
        /// </summary>
        [JsonIgnore]
        public bool IsUnique => AssetId > 0;

        [JsonIgnore]
        public bool IsNotScannedAsset => AssetId == 0;

        [JsonIgnore]
        public bool IsMissingOnServer => IsExpected && !IsFound;

        [JsonIgnore]
        public bool IsSurpriseFindOnServer => IsFound && !IsExpected;

        public bool Matches(AssetEntry assetEntry) => assetEntry.Matches(AssetId, TrackNum, CrossRef);

        public ICustomerAuditLineItemAsset ToLineItemAsset() => ToUniqueLineItemAsset();

        /// <summary>
        /// Used when the server has not found this asset but the current action matched it. Setting
        /// IsFound clears IsMissing, and an unexpected asset becomes a surprise find.
        /// </summary>
        public ICustomerAuditLineItemAsset ToLineItemAssetFoundOnAction()
        {
            var lineItem = ToUniqueLineItemAsset();
            lineItem.IsFound = true;
            lineItem.IsOnAction = true;

            return lineItem;
        }

        /// <summary>
        /// Copies only the identifiers and the expected and found flags. ProductCode, Quantity and
        /// HasInvalidProductCode do not reach the row, and IsOnAction starts false.
        /// </summary>
        private CustomerAuditLineItemUniqueAsset ToUniqueLineItemAsset()
        {
            return
                new CustomerAuditLineItemUniqueAsset
                {
                    AssetId = AssetId,
                    CrossRef = CrossRef,
                    IsExpected = IsExpected,
                    IsFound = IsFound,
                    TrackNum = TrackNum
                };
        }
    }

    public static class EnumerableOfCustomerAuditAssetInfoExtensions
    {
        public static bool HasNoMatchFor(this IEnumerable<CustomerAuditAssetInfo> source, AssetEntry assetEntry) => !source.HasMatchFor(assetEntry);

        public static bool HasMatchFor(this IEnumerable<CustomerAuditAssetInfo> source, AssetEntry assetEntry)
        {
            return source.Any(auditAssetInfo => auditAssetInfo.Matches(assetEntry));
        }
    }
}
