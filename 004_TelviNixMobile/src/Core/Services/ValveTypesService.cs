/*
 * Decides which valve-type options a user may pick for an action, from the asset family and
 * product code stored on that action and from device configuration flags. GetValidValveTypesFor
 * starts from every locally stored valve-type option and asks ShouldFilterApplicableValveTypes
 * whether filtering applies. If it does, it asks CustomAssetInfoOptionsService for the permitted
 * ids. Offline, failed or empty results fall back to either the full list or a localized failure,
 * as chosen by ShowAllValveTypesWhenAssetFamilyCheckReturnsNone.
 */
using System.Linq;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Services
{
    public class ValveTypesService
    {
        #region Private Members

        private readonly DeviceConfig deviceConfig;
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
        private readonly CustomAssetInfoOptionsService customAssetInfoOptionsService;
        private readonly INetworkStatusProvider networkStatusProvider;

        #endregion

        #region Constructor

        public ValveTypesService()
        {
            // Dependencies are resolved from IoC once, when the service is constructed.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            customAssetInfoOptionsService = IoC.Resolve<CustomAssetInfoOptionsService>();
            customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        #endregion

        #region Public Methods

        public async Task<ValidValveTypesQueryResult> GetValidValveTypesFor(BaseAction action)
        {
            // Either id is null when the action holds no such data, and those nulls drive the
            // filter decision below.
            var assetFamilyId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id;
            var productCodeId = action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id;
            var allValveTypes = customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.ValveType);

            var shouldFilterApplicableValveTypes = ShouldFilterApplicableValveTypes(assetFamilyId, productCodeId);

            if (!shouldFilterApplicableValveTypes)
            {
                return ValidValveTypesQueryResult.SuccessFor(allValveTypes);
            }

            // The remote filter cannot run offline, so the fallback flag chooses between every
            // valve type and an offline error.
            if (networkStatusProvider.IsOffline)
            {
                return deviceConfig.ShowAllValveTypesWhenAssetFamilyCheckReturnsNone
                    ? ValidValveTypesQueryResult.SuccessFor(allValveTypes)
                    : ValidValveTypesQueryResult.FailureFor(LocalizableStrings.NetworkOfflineCannotRetrieveValveTypes);
            }

            ApiResponse<List<CustomAssetInfoOption>> result;

            // Filtering by asset family is used only when asset-family product-code generation is
            // on and a family is set.
            if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily && assetFamilyId != null)
            {
                result = await customAssetInfoOptionsService.FilterForAssetFamily(action.ActionId, CustomAssetInfoTypeIds.ValveType, assetFamilyId.Value);
            }
            else
            {
                result = await customAssetInfoOptionsService.FilterForProductCode(action.ActionId, CustomAssetInfoTypeIds.ValveType, productCodeId.Value);
            }

            // An invalid or not-found response is handled like being offline, with the same flag
            // choosing all types or a retrieval error.
            if (result.IsInvalid || result.IsResourceNotFound)
            {
                return deviceConfig.ShowAllValveTypesWhenAssetFamilyCheckReturnsNone
                    ? ValidValveTypesQueryResult.SuccessFor(allValveTypes)
                    : ValidValveTypesQueryResult.FailureFor(LocalizableStrings.ErrorRetrievingValidValveTypes);
            }

            if (result.Data.None())
            {
                if (deviceConfig.ShowAllValveTypesWhenAssetFamilyCheckReturnsNone)
                {
                    return ValidValveTypesQueryResult.SuccessFor(allValveTypes);
                }

                return ValidValveTypesQueryResult.FailureFor(NoValveTypesErrorMessage);
            }

            // Keeps the local list's order and only the entries whose id appears remotely. For
            // example, local ids 1, 2, 3 and remote ids 3, 1 give 1, 3.
            return ValidValveTypesQueryResult.SuccessFor(allValveTypes.Where(vt => result.Data.Any(caio => caio.Id == vt.Id)));
        }

        #endregion

        #region Private Methods

        private string NoValveTypesErrorMessage => deviceConfig.GenerateEmptyProductCodeUsingAssetFamily
                ? LocalizableStrings.NoValveTypesConfiguredForTheSelectedAssetFamily
                : LocalizableStrings.NoValveTypesConfiguredForTheSelectedProductCode;

        /// <summary>
        /// Filtering requires valve types assigned to asset families and AddNewDisableValveChecking
        /// off. It then applies when the product code id is positive, or when asset-family
        /// generation is on and a family id exists. A null productCodeId makes the comparison
        /// false.
        /// </summary>
        private bool ShouldFilterApplicableValveTypes(int? assetFamilyId, int? productCodeId)
        {
            if (!deviceConfig.IsValveTypeAssignedToAssetFamilies)
            {
                return false;
            }

            if (deviceConfig.AddNewDisableValveChecking)
            {
                return false;
            }

            return productCodeId > 0 || deviceConfig.GenerateEmptyProductCodeUsingAssetFamily && assetFamilyId.HasValue;
        }

        #endregion
    }
}
