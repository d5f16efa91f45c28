/*
 * Supports asset reclassification. Validate asks the API whether an asset can take a new product
 * code and/or asset family, and wraps the reply in a ValidateResponse.
 * CollectInitialDataForReclassification runs a secondary workflow chosen by the device's
 * reclassify mode and stores the user's pick on the current action. It returns false when the
 * workflow yields nothing.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services
{
    public class ReclassifyService : BaseService
    {
        private readonly INavigationProvider navigationProvider;
        private readonly DeviceConfig deviceConfig;

        public ReclassifyService()
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            // The config instance is read from Current once, at construction, and kept for the
            // life of the service.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        public async Task<ApiResponse<ValidateResponse>> Validate(int assetId, int? newProductCodeId, int? newAssetFamilyId = null)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new ValidateReclassification
                {
                    AssetId = assetId,
                    NewProductCodeId = newProductCodeId,
                    NewAssetFamilyId = newAssetFamilyId
                };

                var response = await GetAndThrowIfError(request);
                return new ApiResponse<ValidateResponse> { Data = new ValidateResponse(response) };
            });
        }

        public async Task<bool> CollectInitialDataForReclassification(IAdapter adapter, AssetEntry assetEntry)
        {
            // The workflow's result is stored on this shared current action, so it must be set
            // before this method is called.
            var action = AppData.CurrentAction;

            // Both modes select a product code, but initializable product codes are searchable
            // only in the ConnectedEnterInitializableProductCodes mode.
            if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.Offline ||
                deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes)
            {
                var productCode = await navigationProvider.StartSecondaryWorkflow<AssetEntry>(adapter, SecondaryWorkflowType.ReclassifyAsset,
                    new AssetClassificationOptions
                    {
                        CurrentAsset = assetEntry,
                        ProductCodeSearchType = deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes
                             ? ProductSearchTypes.InitializableProductCodes | ProductSearchTypes.ActiveProductCodes
                             : ProductSearchTypes.ActiveProductCodes
                    });

                // A null result means no selection was made; the action is left unchanged and
                // false is returned.
                if (productCode != null)
                    action.SetActionData<ProductCode>(ActionDataType.ProductCode, productCode.ProductCode);
                else
                    return false;
            }

            else if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterProuductCodePerAssetFamilyAndCapacity
                   || deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes)
            {
                // This workflow is started without options and returns an asset family rather than
                // an asset entry.
                var assetFamily = await navigationProvider.StartSecondaryWorkflow<AssetFamily>(adapter, SecondaryWorkflowType.ReclassifyAsset);

                if (assetFamily != null)
                    action.SetActionData(ActionDataType.AssetFamily, assetFamily);
                else
                    return false;
            }

            // Modes not matched above fall through to true without storing any data on the action.
            return true;
        }
    }
}
