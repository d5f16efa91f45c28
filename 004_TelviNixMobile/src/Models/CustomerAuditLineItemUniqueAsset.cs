/*
 * A list row for one identified asset. Its flags come from whether the asset was expected, found,
 * and found on the current action.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditLineItemUniqueAsset : ICustomerAuditLineItemAsset
    {
        public int? AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public bool IsExpected { get; set; }
        public bool IsFound { get; set; }
        public bool IsOnAction { get; set; }

        /// <summary>
        /// An expected asset that has not been found counts as missing.
        /// </summary>
        [JsonIgnore]
        public bool IsMissing => IsExpected && !IsFound;

        /// <summary>
        /// A null AssetId compares false, so an asset without an id still counts as unique when
        /// TrackNum or CrossRef has a value.
        /// </summary>
        [JsonIgnore]
        public bool IsUniqueAsset => AssetId > 0 || TrackNum.HasValue() || CrossRef.HasValue();

        [JsonIgnore]
        public bool IsSurpriseFind => IsFound && !IsExpected;

        [JsonIgnore]
        public bool IsSelectable => IsUniqueAsset && IsFound;

        public bool ShouldDisplayFor(AuditAssetListMode mode)
        {
            // Entered mode shows unique assets found on this action, and every other mode shows
            // unique assets that are still missing.
            return mode == AuditAssetListMode.Entered ? IsFound && IsOnAction && IsUniqueAsset : IsMissing && IsUniqueAsset;
        }
    }
}
