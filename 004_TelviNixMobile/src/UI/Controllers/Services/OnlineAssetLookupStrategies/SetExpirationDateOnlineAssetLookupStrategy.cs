/*
 * Performs the same lookup as OnlineAssetLookupByActionStrategy: tag first, serial number as the
 * fallback, filtered by product code and asset family. The difference is that both search calls
 * pass two extra trailing arguments, false and true. The network requirement and the
 * reservation-info flag are set at construction.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class SetExpirationDateOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        /// <summary>
        /// Forwarded to both searches as their reservation-info argument.
        /// </summary>
        private readonly bool includeAssetReservationInfo;
        private readonly AssetsSearchService assetsSearchService;

        public SetExpirationDateOnlineAssetLookupStrategy(bool onlineLookupRequired, bool includeAssetReservationInfo)
        {
            this.includeAssetReservationInfo = includeAssetReservationInfo;
            OnlineLookupRequired = onlineLookupRequired;
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
        }

        public bool OnlineLookupRequired { get; }

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // ComputedActionId identifies the search, and a missing product code or asset family
            // entry becomes a null id.
            var baseAction = action.CastAs<BaseAction>();
            var productCode = baseAction.GetActionData<ProductCode>(ActionDataType.ProductCode);
            var assetFamily = baseAction.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            // If the tag is null or its value is empty, the serial search runs with otherwise
            // identical arguments, so only the lookup key differs.
            if (tag != null && tag.Value.HasValue())
            {
                return await assetsSearchService.SearchByTagForAction(baseAction.ComputedActionId, tag.Value, fetchContainerChildren, null, true, this.includeAssetReservationInfo, isShip, productCode?.Id, assetFamily?.Id, false, true);
            }

            return await assetsSearchService.SearchBySerialForAction(baseAction.ComputedActionId, fetchContainerChildren, serialNumber, null, true, this.includeAssetReservationInfo, isShip, productCode?.Id, assetFamily?.Id, false, true);
        }
    }
}
