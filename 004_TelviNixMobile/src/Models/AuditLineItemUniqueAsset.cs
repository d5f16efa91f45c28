/*
 * Represents one asset in an audit line. Its Expected, Found and OnAction flags turn into
 * quantities of 0 or 1, so the asset can sit beside not-scanned counts under the shared interface.
 * The flags also decide which asset list in the audit shows it and whether it can be selected.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public class AuditLineItemUniqueAsset : IAuditLineItemAsset
    {
        public int? AssetId { get; set; }

        public string? TrackNum { get; set; }

        public string? CrossRef { get; set; }

        public bool IsExpected { get; set; }

        public bool IsFound { get; set; }

        public bool IsOnAction { get; set; }

        [JsonIgnore]
        public int SurpriseFindQuantityFromServer { get { return IsSurpriseFind && !IsOnAction ? 1 : 0; } }

        [JsonIgnore]
        public int ExpectedQuantity { get { return IsExpected ? 1 : 0; } }

        [JsonIgnore]
        public int MissingQuantity { get { return IsMissing ? 1 : 0; } }

        [JsonIgnore]
        public int FoundQuantity { get { return IsFound ? 1 : 0; } }

        /// <summary>
        /// An expected asset that has not been found counts as missing.
        /// </summary>
        [JsonIgnore]
        public bool IsMissing { get { return IsExpected && !IsFound; } }

        [JsonIgnore]
        public bool IsUniqueAsset
        {
            get
            {
                // Any one identifier is enough: a positive Id, a track number or a cross
                // reference.
                return (AssetId.GetValueOrDefault() > 0 || TrackNum.HasValue() || CrossRef.HasValue());
            }
        }

        [JsonIgnore]
        public bool IsSurpriseFind { get { return IsFound && !IsExpected; } }

        /// <summary>
        /// Selection needs both an identifier and a found asset, so a missing asset cannot be
        /// picked.
        /// </summary>
        [JsonIgnore]
        public bool IsSelectable { get { return IsUniqueAsset && IsFound; } }

        public bool ShouldDisplayOnUniqueAssetList(AuditAssetListMode mode)
        {
            // Entered mode shows found assets from this action. Any other mode shows assets that
            // are missing; both need an identifier.
            if (mode == AuditAssetListMode.Entered)
            {
                return IsFound && IsOnAction && IsUniqueAsset;
            }
            else
            {
                return IsMissing && IsUniqueAsset;
            }
        }
    }
}
