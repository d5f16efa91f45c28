/*
 * Looks up assets through the REST API by tag, serial number, asset id or within an action, and
 * turns each AssetQueryResult into a list of AssetSearchResult using AssetQueryResultMapper. Every
 * public method runs its work inside ExecuteApiAndWrapErrors and sends its request through
 * GetAndThrowIfError, both inherited from BaseService. The general searches (SearchByTag,
 * SearchBySerial, GetByAssetId) first call GetAllCaiTypeIds, which reads the custom-property type
 * ids from AppData under "caiTypeIds", or fetches and stores them when that entry is null. Those
 * three also send the same fixed field list. The action, pack and product-code searches skip the
 * cache and describe their own context instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Core.Services
{
    public class AssetsSearchService : BaseService, IAssetsSearchService
    {
        /// <summary>
        /// Holds the cached custom-property type id list under the key "caiTypeIds";
        /// GetAllCaiTypeIds is the only code here that reads or writes it.
        /// </summary>
        private readonly AppData appData;
        /// <summary>
        /// Converts raw query results into the response returned by every search except
        /// CheckAssetTagPreviouslyUsed; the action searches also pass fetchExpirationDate to it.
        /// </summary>
        private readonly AssetQueryResultMapper assetQueryResultMapper;

        /// <summary>
        /// Both dependencies are resolved from Mobile.IoC when the service is built, so AppData and
        /// AssetQueryResultMapper must be registered before the constructor runs.
        /// </summary>
        public AssetsSearchService()
        {
            appData = Mobile.IoC.Resolve<AppData>();
            assetQueryResultMapper = Mobile.IoC.Resolve<AssetQueryResultMapper>();
        }

        /// <summary>
        /// The getter builds a new list on each access, so changing the Fields list of one request
        /// never affects another. The last two entries come from nameof lowercased: IsContainer
        /// becomes "iscontainer" and ParentContainerAsset becomes "parentcontainerasset".
        /// </summary>
        private List<string> SearchFieldList
        {
            get
            {
                return new List<string>
                {
                    "tid",
                    "tag",
                    "serialnumber",
                    "status",
                    "usestate",
                    "productcode",
                    "assettype",
                    "assetgroup",
                    "assetcategory",
                    "customer",
                    "location",
                    "ownership",
                    "notes",
                    "volume",
                    "reservedforordernumber",
                    "lotnumber",
                    "ownerholderid",
                    "ownerholdername",
                    "ownerholderstr",
                    nameof(AssetSearchResult.IsContainer).ToLower(),
                    nameof(AssetSearchResult.ParentContainerAsset).ToLower(),
                };
            }
        }

        /// <summary>
        /// Runs in two steps: it gets the custom-property type ids, from the cache or a fetch, and
        /// then sends one AssetsByTag request that asks for all of those properties plus the fixed
        /// field list.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchByTag(string tag)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var allCaiResponse = await GetAllCaiTypeIds();
                    // An ApiResponse<List<int>> cannot be returned as this method's type, so its
                    // error fields are copied into a new response. No asset search is sent in this
                    // case.
                    if (allCaiResponse.IsInvalid)
                    {
                        return new ApiResponse<List<AssetSearchResult>>
                        {
                            IsInvalid = true,
                            ErrorCode = allCaiResponse.ErrorCode,
                            ErrorMsg = allCaiResponse.ErrorMsg,
                            HasSeverErrorMessage = allCaiResponse.HasSeverErrorMessage
                        };
                    }

                    var assetsInfo = allCaiResponse.Data;
                    // Asks for the container's children and its parent, as well as asset alerts.
                    // SearchBySerial sends the same request without IncludeAssetAlerts.
                    var assetSearchRequest = new AssetsByTag
                    {
                        CustomAssetPropertyTypes = assetsInfo,
                        Fields = SearchFieldList,
                        IncludeContainerChildren = true,
                        IncludeContainerParent = true,
                        Tag = tag,
                        IncludeAssetAlerts = true,
                    };
                    // The type argument is written out here, while the other calls infer it; the
                    // mapping below runs only when this call returns normally.
                    var assetsSearchResults = await GetAndThrowIfError<AssetQueryResult>(assetSearchRequest);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }
        
        /// <summary>
        /// A null cache entry means nothing is stored yet. A non-null list is returned as is, even
        /// when it is empty, so an empty result is never fetched again. Example: the first call
        /// reads rows with TId 4 and 7, stores [4, 7] and returns it; later calls return [4, 7]
        /// from AppData without a request.
        /// </summary>
        private async Task<ApiResponse<List<int>>> GetAllCaiTypeIds()
        {
            var cached = appData.Get<List<int>>("caiTypeIds");
            if (cached != null)
            {
                return new ApiResponse<List<int>>
                {
                    Data = cached
                };
            }

            return await ExecuteApiAndWrapErrors(async () =>
            {
                var idList = new List<int>();
                var request = new CustomAssetPropertiesRequest();
                var result = await GetAndThrowIfError(request);
                // Only the TId of each custom asset property row is kept; this list becomes
                // CustomAssetPropertyTypes in the general searches.
                idList.AddRange(result.Rows.Select(cai => cai.TId));
                // Stored only after the request returns, so a fetch that does not complete caches
                // nothing and the next call tries again.
                appData.Set("caiTypeIds", idList);
                return new ApiResponse<List<int>>
                {
                    Data = idList
                };
            });
        }

        /// <summary>
        /// Follows the same cache-then-search steps as SearchByTag, but builds an AssetsBySerial
        /// request and does not ask for asset alerts.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchBySerial(string serialNumber)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var allCaiResponse = await GetAllCaiTypeIds();
                    if (allCaiResponse.IsInvalid)
                    {
                        return new ApiResponse<List<AssetSearchResult>>
                        {
                            IsInvalid = true,
                            ErrorCode = allCaiResponse.ErrorCode,
                            ErrorMsg = allCaiResponse.ErrorMsg,
                            HasSeverErrorMessage = allCaiResponse.HasSeverErrorMessage
                        };
                    }

                    var assetsInfo = allCaiResponse.Data;
                    var assetSearchRequest = new AssetsBySerial
                    {
                        CustomAssetPropertyTypes = assetsInfo,
                        Fields = SearchFieldList,
                        IncludeContainerChildren = true,
                        IncludeContainerParent = true,
                        SerialNumber = serialNumber,
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetSearchRequest);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Builds one AssetsBySerialForAction request from the arguments and does not use the
        /// type-id cache. Asset alerts and packed assets are always requested. isShip is sent as
        /// IsDeliver. fetchExpirationDate goes only to the mapper, not to the server. Example:
        /// keyFields {12: "A"} becomes a single CustomProperty with TId 12 and Value "A".
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchBySerialForAction(int actionId, bool includeContainerChildren, string serialNumber = null, Dictionary<int, string> keyFields = null, bool includeCaiData = true, bool includeAssetReservationInfo = false, bool isShip = false, int? productCodeId = null, int? assetFamilyId = null, bool includeOrderItemOwnerFlag = false, bool fetchExpirationDate = false)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsBySerialForAction = new AssetsBySerialForAction
                    {
                        ActionId = actionId,
                        SerialNumber = serialNumber,
                        CustomProperties = keyFields?.Select(kf => new CustomProperty
                        {
                            TId = kf.Key,
                            Value = kf.Value,
                        }).ToList(),
                        IncludeContainerChildren = includeContainerChildren,
                        IncludeAllCustomProperties = includeCaiData,
                        IncludeAssetReservationInfo = includeAssetReservationInfo,
                        IncludeAssetAlerts = true,
                        IncludePackedAssets = true,
                        IncludeOrderItemOwnerFlag = includeOrderItemOwnerFlag,
                        IsDeliver = isShip,
                        ProductCode = productCodeId.NullOr(pcId => new ProductCodeReference { TId = pcId }),
                        AssetFamily = assetFamilyId.NullOr(afId => new AssetFamilyReference { TId = afId }),
                        AppVersion = PreferencesManager.AppVersion
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetsBySerialForAction);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults, fetchExpirationDate);
                });
        }

        /// <summary>
        /// Searches for an asset within an action based on the tag provided.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchByTagForAction(int actionId, string tag, bool includeContainerChildren, Dictionary<int, string> keyFields = null, bool includeCaiData = true, bool includeAssetReservationInfo = false, bool isShip = false, int? productCodeId = null, int? assetFamilyId = null, bool includeOrderItemOwnerFlag = false, bool fetchExpirationDate = false)
        {
            // Sends the same request as SearchBySerialForAction, but keyed by tag through
            // AssetsByTagForAction, with the same fixed flags and the same mapping to
            // CustomProperty.
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsByTagForAction = new AssetsByTagForAction
                    {
                        Tag = tag,
                        ActionId = actionId,
                        CustomProperties = keyFields?.Select(kf => new CustomProperty
                        {
                            TId = kf.Key,
                            Value = kf.Value,
                        }).ToList(),
                        IncludeContainerChildren = includeContainerChildren,
                        IncludeAllCustomProperties = includeCaiData,
                        IncludeAssetReservationInfo = includeAssetReservationInfo,
                        IncludeAssetAlerts = true,
                        IncludePackedAssets = true,
                        IncludeOrderItemOwnerFlag = includeOrderItemOwnerFlag,
                        IsDeliver = isShip,
                        AssetFamily = assetFamilyId.NullOr(afId => new AssetFamilyReference { TId = afId }),
                        ProductCode = productCodeId.NullOr(pcId => new ProductCodeReference { TId = pcId }),
                        AppVersion = PreferencesManager.AppVersion
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetsByTagForAction);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults, fetchExpirationDate);
                });
            }

        /// <summary>
        /// Reuses AssetsByTagForAction, but takes its context from the FillAction itself. The asset
        /// family comes from the action data, the fill pressure comes from action.Pressure and the
        /// location comes from locationId. All custom properties are requested, and reservation
        /// info is turned off.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchByTagForRackFillAction(FillAction action, string tag, bool includeContainerChildren, int? locationId)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsByTagForAction = new AssetsByTagForAction
                    {
                        Tag = tag,
                        ActionId = action.ActionId,

                        //This search is strictly for the tag scanned, will not include extra custom fields
                        CustomProperties = default,
                        IncludeContainerChildren = includeContainerChildren,
                        IncludeAllCustomProperties = true,
                        IncludeAssetReservationInfo = false,
                        IncludeAssetAlerts = true,
                        AssetFamily = action.GetActionData<Models.AssetFamily>(ActionDataType.AssetFamily).NullOr<Models.AssetFamily, AssetFamilyReference>(af => new AssetFamilyReference { TId = af.Id }),
                        Location = locationId.HasValue ? new LocationReference { TId = locationId.Value } : null,
                        FillPressure = action.Pressure.NullOr<Models.Measurement, FillMeasurement>(m => new FillMeasurement
                        {
                            Value = m.Value,
                            UnitOfMeasure = m.UnitOfMeasure.NullOr<Models.UnitOfMeasure, FillUnitOfMeasure>(uom => new FillUnitOfMeasure { TId = uom.Id })
                        })
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetsByTagForAction);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Uses the same cache-then-search steps as SearchByTag, but selects the single asset whose
        /// TId is assetId through an AssetRequest. The result is still returned as a list.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> GetByAssetId(int assetId)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var allCaiResponse = await GetAllCaiTypeIds();
                    if (allCaiResponse.IsInvalid)
                    {
                        return new ApiResponse<List<AssetSearchResult>>
                        {
                            IsInvalid = true,
                            ErrorCode = allCaiResponse.ErrorCode,
                            ErrorMsg = allCaiResponse.ErrorMsg,
                            HasSeverErrorMessage = allCaiResponse.HasSeverErrorMessage
                        };
                    }

                    var assetsInfo = allCaiResponse.Data;
                    var request = new AssetRequest
                    {
                        CustomAssetPropertyTypes = assetsInfo,
                        Fields = SearchFieldList,
                        IncludeContainerChildren = true,
                        IncludeContainerParent = true,
                        TId = assetId,
                    };
                    var result = await GetAndThrowIfError(request);

                    return assetQueryResultMapper.MapAssetQueryResult(result);
                });
        }

        /// <summary>
        /// Asks only for the "productcode" field and sends no custom property types or container
        /// flags, so it never touches the type-id cache.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> LookupProductCodeBySerial(string serialNumber)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var fieldList = new List<string> { "productcode" };
                    var assetSearchRequest = new AssetsBySerial
                    {
                        Fields = fieldList.ToList(),
                        SerialNumber = serialNumber,
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetSearchRequest);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Does the same as LookupProductCodeBySerial, but keyed by tag through AssetsByTag.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> LookupProductCodeByTag(string tag)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var fieldList = new List<string> { "productcode" };
                    var assetSearchRequest = new AssetsByTag
                    {
                        Fields = fieldList.ToList(),
                        Tag = tag,
                    };
                    var assetsSearchResults = await GetAndThrowIfError(assetSearchRequest);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Searches for an asset within the Unmake Pack action based on the tag provided.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchByTagForUnmakePackAction(string tag)
        {
            // The request carries only the tag, with no field list or include flags.
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsByTagForUnmakePack = new AssetsByTagForUnmakePack
                    {
                        Tag = tag,
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetsByTagForUnmakePack);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Sends the tag with the pack's product code id; the result goes through the same mapper
        /// as the other searches.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> SearchByTagForAddToPack(string tag, int packProductCodeId)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsByTagForAddToPack = new AssetsByTagForAddToPack
                    {
                        Tag = tag,
                        PackProductCodeId = packProductCodeId,
                    };

                    var assetsSearchResults = await GetAndThrowIfError(assetsByTagForAddToPack);

                    return assetQueryResultMapper.MapAssetQueryResult(assetsSearchResults);
                });
        }

        /// <summary>
        /// Unlike the searches, this method does not pass the server's result through the mapper;
        /// it puts the result directly into Data.
        /// </summary>
        public async Task<ApiResponse<AssetsByTagPreviouslyUsedValidationResult>> CheckAssetTagPreviouslyUsed(string tag)
        {
            return await ExecuteApiAndWrapErrors(
                async () =>
                {
                    var assetsByTagPreviouslyUsedValidation = new AssetsByTagPreviouslyUsedValidation
                    {
                        Tag = tag,
                    };

                    var result = await GetAndThrowIfError(assetsByTagPreviouslyUsedValidation);
                    return new ApiResponse<AssetsByTagPreviouslyUsedValidationResult>
                    {
                        Data = result
                    };
                });
        }
    }
}
