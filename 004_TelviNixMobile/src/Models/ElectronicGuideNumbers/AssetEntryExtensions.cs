/*
 * Checks whether an asset entry carries a value for the electronic guide number custom asset info
 * type.
 */
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.Models.ElectronicGuideNumbers;

public static class AssetEntryExtensions
{
    public static bool HasGuideNumberValue(this AssetEntry assetEntry) =>
        assetEntry.HasCustomAssetInfoWithValue(CustomAssetInfoTypeIds.ElectronicGuideNumber);
}
