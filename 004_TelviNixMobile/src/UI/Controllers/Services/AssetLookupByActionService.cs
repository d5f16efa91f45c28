/*
 * Asset lookup tied to an action, which allows a local lookup and does not require an online one.
 * When the base class does call OnlineLookup, the assets service is searched by tag if a tag value
 * is present, and otherwise by serial number. The action id, container-children flag and direction
 * are passed on in both cases.
 */
namespace TelviNix.Mobile.UI.Controllers.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Extensions;
    using Models;
    using Infrastructure;
    using Core.Responses;
    using Core.Services;
    using UI.Adapters;
    using Options;

    public class AssetLookupByActionService : BaseOnlineAssetLookupService
    {
        private readonly AssetsService assetsService;

        public AssetLookupByActionService(IAdapter adapter, AssetsEntryOptions fallbackOptions)
            : base(adapter, fallbackOptions)
        {
            assetsService = IoC.Resolve<AssetsService>();
        }

        protected override bool CanPerformLocalLookup
        {
            get { return true; }
        }

        protected override bool OnlineLookupRequired
        {
            get { return false; }
        }

        /// <summary>
        /// Subclasses can override this to request reservation info in both search calls. It is
        /// false here.
        /// </summary>
        protected virtual bool IncludeAssetReservationInfo
        {
            get { return false; }
        }

        protected override async Task<ApiResponse<List<AssetSearchResult>>> OnlineLookup(Tag tag, string serialNumber, int actionId, bool fetchContainerChildren, bool isShip)
        {
            // A tag whose value passes HasValue takes precedence. A null tag, or a value that
            // fails the check, falls back to the serial number search.
            if (tag != null && tag.Value.HasValue())
            {
                return await assetsService.SearchByTagForAction(actionId, tag.Value, fetchContainerChildren, isShip: isShip, includeAssetReservationInfo: IncludeAssetReservationInfo);
            }

            return await assetsService.SearchBySerialForAction(actionId, fetchContainerChildren, serialNumber, isShip: isShip, includeAssetReservationInfo: IncludeAssetReservationInfo);
        }
    }
}
