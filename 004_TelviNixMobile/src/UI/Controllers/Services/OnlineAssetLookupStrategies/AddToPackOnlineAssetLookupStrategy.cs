/*
 * Looks up a scanned tag online for an add-to-pack flow, narrowed to the product code stored in
 * the action's data. OnlineLookupRequired is fixed at true, so CanPerformLocalLookup reports false
 * and the server must be reached.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class AddToPackOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly AssetsSearchService assetsSearchService;

        public AddToPackOnlineAssetLookupStrategy()
        {
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // The action must carry a ProductCode entry, because its Id is read directly. The
            // search uses the tag value alone.
            var productCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode);
            return await assetsSearchService.SearchByTagForAddToPack(tag.Value, productCode.Id);
        }
    }
}
