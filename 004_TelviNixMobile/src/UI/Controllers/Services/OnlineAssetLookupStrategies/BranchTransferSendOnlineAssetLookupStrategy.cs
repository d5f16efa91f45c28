/*
 * Adds a scanned tag to the load of the current branch transfer order on the server and returns
 * the resulting asset search results. The order is read from the global AppData.CurrentAction
 * rather than from the action argument, so that current action must be a BranchTransferSendAction.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class BranchTransferSendOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly OrdersService ordersService;

        public BranchTransferSendOnlineAssetLookupStrategy()
        {
            ordersService = IoC.Resolve<OrdersService>();
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // A missing order or tag passes null on to OrdersService instead of failing at this
            // point.
            return await ordersService.AddAssetToBranchTransferLoad(AppData.CurrentAction.CastAs<BranchTransferSendAction>().Order?.OrderNumber, tag?.Value);
        }
    }
}
