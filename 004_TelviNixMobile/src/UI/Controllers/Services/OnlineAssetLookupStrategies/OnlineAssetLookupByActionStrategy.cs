/*
 * General lookup for any BaseAction. It searches by tag, or by serial number when there is no tag,
 * and filters by the action's product code and asset family when they are present. Both the
 * network requirement and the request for reservation info are fixed at construction.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class OnlineAssetLookupByActionStrategy : IOnlineAssetLookupStrategy
    {
        /// <summary>
        /// Forwarded to both search calls to ask for asset reservation details along with the
        /// results.
        /// </summary>
        private readonly bool includeAssetReservationInfo;
        private readonly AssetsSearchService assetsSearchService;

        public OnlineAssetLookupByActionStrategy(bool onlineLookupRequired, bool includeAssetReservationInfo)
        {
            this.includeAssetReservationInfo = includeAssetReservationInfo;
            OnlineLookupRequired = onlineLookupRequired;
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
        }

        public bool OnlineLookupRequired { get; }

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // ComputedActionId identifies the search. Product code and asset family are optional:
            // a missing entry sends a null Id, and that filter is dropped.
            var baseAction = action.CastAs<BaseAction>();
            var productCode = baseAction.GetActionData<ProductCode>(ActionDataType.ProductCode);
            var assetFamily = baseAction.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            if (tag != null && tag.Value.HasValue())
            {
                return await assetsSearchService.SearchByTagForAction(baseAction.ComputedActionId, tag.Value, fetchContainerChildren, null, true, this.includeAssetReservationInfo, isShip, productCode?.Id, assetFamily?.Id);
            }

            return await assetsSearchService.SearchBySerialForAction(baseAction.ComputedActionId, fetchContainerChildren, serialNumber, null, true, this.includeAssetReservationInfo, isShip, productCode?.Id, assetFamily?.Id);
        }
    }
}
