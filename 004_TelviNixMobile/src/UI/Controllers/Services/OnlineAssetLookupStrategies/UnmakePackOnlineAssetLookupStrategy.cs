/*
 * Looks up a scanned tag online for an unmake-pack flow. Only the tag value is sent, so the serial
 * number and the action play no part. OnlineLookupRequired is fixed at true.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class UnmakePackOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly AssetsSearchService assetsSearchService;

        public UnmakePackOnlineAssetLookupStrategy()
        {
            assetsSearchService = IoC.Resolve<AssetsSearchService>();
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // The tag must be non-null here, because there is no serial-number fallback.
            return await assetsSearchService.SearchByTagForUnmakePackAction(tag.Value);
        }
    }
}
