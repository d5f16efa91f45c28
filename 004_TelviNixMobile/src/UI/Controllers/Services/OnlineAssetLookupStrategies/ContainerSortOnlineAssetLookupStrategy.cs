/*
 * Adds a scanned tag to the current action's container sort through ContainersService and returns
 * the search results. The action is taken from AppData.CurrentAction, cast to
 * BaseSortContainerAction, and an online lookup is always required.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class ContainerSortOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly ContainersService containersService;

        public ContainerSortOnlineAssetLookupStrategy()
        {
            containersService = IoC.Resolve<ContainersService>();
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // A null tag sends a null value instead of failing at this point.
            return await containersService.AddAssetToContainerSort(AppData.CurrentAction.CastAs<BaseSortContainerAction>(), tag?.Value);
        }
    }
}
