/*
 * Searches for a scanned asset within a fill action. It searches by tag when one is present and by
 * serial number otherwise, limited to the action's product code if it has one.
 * OnlineLookupRequired is false, so CanPerformLocalLookup returns true and callers may try a local
 * lookup first.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class NormalFillOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly AssetsSearchService assetsSearchService;

        public NormalFillOnlineAssetLookupStrategy()
        {
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
        }

        public bool OnlineLookupRequired => false;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // The action must be a FillAction. Its ActionId is what gets passed to the search,
            // whereas OnlineAssetLookupByActionStrategy passes ComputedActionId.
            var fillAction = action.CastAs<FillAction>();
            var productCode = fillAction.GetActionData<ProductCode>(ActionDataType.ProductCode);

            // A tag whose value is empty counts as absent. For example, a blank tag scan falls
            // through to the serial-number search with the same flags and product code.
            if (tag != null && tag.Value.HasValue())
            {
                return await assetsSearchService.SearchByTagForAction(
                    fillAction.ActionId,
                    tag.Value,
                    fetchContainerChildren,
                    null,
                    true,
                    false,
                    isShip,
                    productCode?.Id);
            }

            return await assetsSearchService.SearchBySerialForAction(
                fillAction.ActionId,
                fetchContainerChildren,
                serialNumber,
                null,
                true,
                false,
                isShip,
                productCode?.Id);
        }
    }
}
