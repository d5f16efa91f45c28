/*
 * Asset lookups by id, tag or serial, and a check on whether a tag was used before. Every lookup
 * returns an ApiResponse wrapping a list of AssetSearchResult, so callers check the response
 * before reading results. The action-scoped searches take an action id and a flag for container
 * children. Their optional filters default to null or false, except includeCaiData, which defaults
 * to true.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services;

public interface IAssetsSearchService
{
    Task<ApiResponse<List<AssetSearchResult>>> GetByAssetId(int assetId);
    Task<ApiResponse<List<AssetSearchResult>>> SearchByTag(string tag);
    Task<ApiResponse<List<AssetSearchResult>>> SearchBySerial(string serialNumber);
    Task<ApiResponse<List<AssetSearchResult>>> SearchBySerialForAction(int actionId, bool includeContainerChildren, string serialNumber = null, Dictionary<int, string> keyFields = null, bool includeCaiData = true, bool includeAssetReservationInfo = false, bool isShip = false, int? productCodeId = null, int? assetFamilyId = null, bool includeOrderItemOwnerFlag = false, bool fetchExpirationDate = false);
    Task<ApiResponse<List<AssetSearchResult>>> SearchByTagForAction(int actionId, string tag, bool includeContainerChildren,
        Dictionary<int, string> keyFields = null, bool includeCaiData = true, bool includeAssetReservationInfo = false, bool isShip = false, int? productCodeId = null, int? assetFamilyId = null, bool includeOrderItemOwnerFlag = false, bool fetchExpirationDate = false);
    Task<ApiResponse<AssetsByTagPreviouslyUsedValidationResult>> CheckAssetTagPreviouslyUsed(string tag);
}
