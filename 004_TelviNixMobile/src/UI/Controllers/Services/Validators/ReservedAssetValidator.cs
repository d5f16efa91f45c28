/*
 * Decides whether an entered asset belongs to the order's reserved assets. When it does not, the
 * user is asked whether to add it anyway. ShouldNotAddAsset inverts that outcome for callers. A
 * null reserved list is replaced by an empty one, and an empty list makes every asset valid.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators
{
    public class ReservedAssetValidator
    {
        private readonly IAdapter adapter;
        private readonly AssetsEntryOptions options;
        private readonly IList<OrderAsset> reservedAssets;

        public ReservedAssetValidator(IAdapter adapter, AssetsEntryOptions options, IList<OrderAsset> reservedAssets)
        {
            this.adapter = adapter;
            this.options = options;
            this.reservedAssets = reservedAssets ?? new List<OrderAsset>();
        }

        public async Task<bool> ShouldNotAddAsset(AssetEntry assetEntry)
        {
            return !await ShouldAddAsset(assetEntry);
        }

        private async Task<bool> ShouldAddAsset(AssetEntry assetEntry)
        {
            if (IsValidReservedAsset(assetEntry))
            {
                return true;
            }

            var confirmContent = LocalizableStrings.AssetNotReservedConfirmMessageX0.FormatUsing(assetEntry.DisplayName);
            return await adapter.ConfirmAsync(LocalizableStrings.AssetNotReservedConfirmTitle, confirmContent, LocalizableStrings.Yes, LocalizableStrings.No);
        }

        public bool IsValidReservedAsset(AssetEntry assetEntry)
        {
            // When the check is turned off or there is nothing to match against, any asset passes.
            if (!options.CheckForReservedAssets || this.reservedAssets.None())
            {
                return true;
            }

            // Returned assets are never checked against the reservation list.
            if (assetEntry.IsReturn)
            {
                return true;
            }

            // Matching uses the strongest identifier present: a positive AssetId first, then a
            // non-empty tag value matched against TrackNum, then the serial number matched against
            // CrossRef. For example, an AssetId of 0 with tag "X" is matched only by TrackNum.
            if (assetEntry.AssetId is > 0)
            {
                return this.reservedAssets.Any(ra => ra.AssetId == assetEntry.AssetId);
            }

            if (assetEntry.Tag.Value.HasValue())
            {
                return this.reservedAssets.Any(ra => ra.TrackNum == assetEntry.Tag.Value);
            }

            // An entry that has no serial number at this point passes.
            return !assetEntry.SerialNumber.HasValue() || this.reservedAssets.Any(ra => ra.CrossRef == assetEntry.SerialNumber);
        }
    }
}
