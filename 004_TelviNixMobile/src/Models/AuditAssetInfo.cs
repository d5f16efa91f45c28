/*
 * Records what the server knows about one asset in an audit, as expected and found counts. It
 * works out expected, found, missing and surprise flags from those counts. Matches compares an
 * asset entry against this record. The conversion methods turn the record into a line-item asset,
 * which the display lists then use.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class AuditAssetInfo
    {
        public int AssetId { get; set; }

        public string? TrackNum { get; set; }

        public string? CrossRef { get; set; }

        public ProductCode? ProductCode { get; set; }

        public bool IsExpected { get { return ExpectedQuantity > 0; } }

        public bool IsFound { get { return FoundQuantity > 0; } }

        public bool HasInvalidProductCode { get; set; }

        /// <summary>
        /// A negative AssetId counts as neither unique nor not-scanned, because IsUnique needs an
        /// Id above 0 and IsNotScannedAsset needs exactly 0.
        /// </summary>
        [JsonIgnore]
        public bool IsUnique { get { return AssetId > 0; } }

        [JsonIgnore]
        public bool IsNotScannedAsset { get { return AssetId == 0; } }

        /// <summary>
        /// Missing means expected but not found; a surprise find is the reverse.
        /// </summary>
        [JsonIgnore]
        public bool IsMissingOnServer { get { return IsExpected && !IsFound; } }

        [JsonIgnore]
        public bool IsSurpriseFindOnServer { get { return IsFound && !IsExpected; } }

        public int FoundQuantity { get; set; }

        public int ExpectedQuantity { get; set; }

        public bool Matches(AssetEntry assetEntry)
        {
            // CrossRef is passed as the third argument, which AssetEntry.Matches receives in the
            // serial-number position.
            return assetEntry.Matches(AssetId, TrackNum, CrossRef);
        }

        public AuditLineItemUniqueAsset ToLineItemUniqueAssetFoundOnAction()
        {
            var lineItem = ToLineItemUniqueAsset();
            // Forces the asset to found on this action, whatever the server counts say.
            lineItem.IsFound = true;
            lineItem.IsOnAction = true;

            return lineItem;
        }

        public AuditLineItemUniqueAsset ToLineItemUniqueAsset()
        {
            // Counts become flags, so an ExpectedQuantity of 3 gives IsExpected true, and the line
            // item then reports an ExpectedQuantity of 1.
            return new AuditLineItemUniqueAsset { AssetId = AssetId, CrossRef = CrossRef, IsExpected = IsExpected, IsFound = IsFound, TrackNum = TrackNum };
        }
    }

    public static class EnumerableOfAuditAssetInfoExtensions
    {
        public static bool HasNoMatchFor(this IEnumerable<AuditAssetInfo> source, AssetEntry assetEntry)
        {
            return !source.HasMatchFor(assetEntry);
        }

        public static bool HasMatchFor(this IEnumerable<AuditAssetInfo> source, AssetEntry assetEntry)
        {
            return source.Any(auditAssetInfo => auditAssetInfo.Matches(assetEntry));
        }
    }
}
