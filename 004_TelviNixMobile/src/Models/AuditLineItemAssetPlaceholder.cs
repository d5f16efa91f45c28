using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Used when there are not any assets matching the specified criteria
    /// </summary>
    public class AuditLineItemAssetPlaceholder : IAuditLineItemAsset
    {
        public string Text { get; set; }
        
        /// <summary>
        /// Every status flag is false, so the placeholder never counts as found, missing, on action
        /// or selectable; only its text is shown.
        /// </summary>
        [JsonIgnore] public bool IsSurpriseFind => false;
        [JsonIgnore] public bool IsSelectable => false;
        [JsonIgnore] public bool IsExpected => false;
        [JsonIgnore] public bool IsFound => false;
        [JsonIgnore] public bool IsMissing => false;
        [JsonIgnore] public bool IsOnAction => false;

        /// <summary>
        /// A placeholder stands for no asset, so every quantity is zero.
        /// </summary>
        [JsonIgnore] public int ExpectedQuantity => 0;
        [JsonIgnore] public int MissingQuantity => 0;
        [JsonIgnore] public int FoundQuantity => 0;
        [JsonIgnore] public int SurpriseFindQuantityFromServer => 0;

        /// <summary>
        /// Shown in every list mode so an empty list always has a message row.
        /// </summary>
        public bool ShouldDisplayFor(AuditAssetListMode mode) => true;

        public static AuditLineItemAssetPlaceholder For(AuditAssetListMode mode)
        {
            // Every mode except Entered gets the "no missing assets" message.
            var message = mode == AuditAssetListMode.Entered
                ? LocalizableStrings.PlaceholderNoFoundAssets
                : LocalizableStrings.PlaceholderNoMissingAssets;
            return new AuditLineItemAssetPlaceholder { Text = message };
        }
    }
}
