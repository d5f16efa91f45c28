/*
 * Adds a capacity line and the volume or weight line to each entered item's extra data, and
 * records whether asset product codes are shown.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.EnteredItemFormatters
{
    public class VendorReceiveEnteredItemFormatter : EnteredItemFormatter
    {
        public VendorReceiveEnteredItemFormatter(bool showAssetProductCodes)
        {
            ShowAssetProductCodes = showAssetProductCodes;
            AdditionalDataFuncs =
            [
                RetrieveCapacityForDisplay,
                ShowVolumeOrWeight
            ];
        }

        private static string? RetrieveCapacityForDisplay(IEnteredItem enteredItem)
        {
            // Only asset entries with an AssetId get a capacity line. A capacity value such as
            // "50" becomes CapacityLabelWithValue formatted with "50", and a missing or empty
            // value yields null.
            if (enteredItem is not AssetEntry { AssetId: not null } assetEntry)
            {
                return null;
            }

            var capacityCustomAssetInfo =
                assetEntry.GetCustomAssetInfo(CustomAssetInfoTypeIds.Capacity);

            var displayValue = capacityCustomAssetInfo?.DisplayValue;
            return displayValue.HasValue()
                ? LocalizableStrings.CapacityLabelWithValue.FormatUsing(displayValue)
                : null;
        }
    }
}
