/*
 * Finds the product code mapping matching up to two custom asset info id and value pairs, plus
 * optional family, ownership, liquid, asset type and ownership type filters.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ICustomAssetInfoTypeProductCodeMapRepository
{
    CustomAssetInfoTypeProductCodeMap GetFor(int? caiId1, string caiValue1, int? caiId2, string caiValue2,
        int? assetFamilyId, int? ownershipId, bool? isLiquid,
        CustomAssetInfoTypeProductCodeMap.FilterAssetType? type, int? ownershipTypeId);
}
