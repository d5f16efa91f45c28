/*
 * A row that cannot be selected and shows a fixed message when an asset list is empty. Every flag
 * is false, and it displays in every mode.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditLineItemAssetPlaceholder : ICustomerAuditLineItemAsset
    {
        public string Text { get; set; }

        [JsonIgnore]
        public bool IsSurpriseFind => false;

        [JsonIgnore]
        public bool IsSelectable => false;

        [JsonIgnore]
        public bool IsExpected => false;

        [JsonIgnore]
        public bool IsFound => false;

        [JsonIgnore]
        public bool IsMissing => false;

        [JsonIgnore]
        public bool IsOnAction => false;

        public bool ShouldDisplayFor(AuditAssetListMode mode) => true;

        public static CustomerAuditLineItemAssetPlaceholder For(AuditAssetListMode mode)
        {
            // Entered mode gets the no-found-assets text, and any other mode gets the
            // no-missing-assets text.
            var text = mode == AuditAssetListMode.Entered
                ? LocalizableStrings.PlaceholderNoFoundAssets
                : LocalizableStrings.PlaceholderNoMissingAssets;

            return new CustomerAuditLineItemAssetPlaceholder { Text = text };
        }
    }
}
