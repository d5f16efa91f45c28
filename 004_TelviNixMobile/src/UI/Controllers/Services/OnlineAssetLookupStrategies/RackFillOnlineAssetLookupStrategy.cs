/*
 * Finds an asset for a rack fill. A tag scan searches with the current FillAction from AppData and
 * the session's default location. When no usable tag is present, it falls back to a plain serial
 * search on the ActionId of the action it was given. OnlineLookupRequired is fixed at true.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class RackFillOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly AssetsSearchService assetsSearchService;
        private readonly IPreferencesManager preferencesManager;

        public RackFillOnlineAssetLookupStrategy()
        {
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            if (tag != null && tag.Value.HasValue())
            {
                // Without an authentication session the location is null, and it is passed on
                // unchanged.
                var locationTId = preferencesManager.AuthenticationSession?.DefaultLocationTId;
                var fillAction = AppData.CurrentAction.CastAs<FillAction>();

                return await assetsSearchService.SearchByTagForRackFillAction(fillAction, tag.Value, fetchContainerChildren, locationTId);
            }

            // Unlike the tag path, this path uses the action argument rather than
            // AppData.CurrentAction, and it sends no location or product filter.
            return await assetsSearchService.SearchBySerialForAction(action.ActionId, fetchContainerChildren, serialNumber);
        }
    }
}
