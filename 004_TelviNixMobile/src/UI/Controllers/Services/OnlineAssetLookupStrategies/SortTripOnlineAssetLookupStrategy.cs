/*
 * Sends a scanned tag to LocationsService for the current sort trip. Depending on the validateOnly
 * flag given at construction, it either only validates the tag or picks the asset for the trip.
 * The trip comes from AppData.CurrentAction, which must be a SortTripAction.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class SortTripOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly LocationsService locationsService;
        private readonly bool validateOnly;

        public SortTripOnlineAssetLookupStrategy(bool validateOnly)
        {
            locationsService = IoC.Resolve<LocationsService>();
            this.validateOnly = validateOnly;
        }

        public bool OnlineLookupRequired => true;

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            // When true, ValidateAssetForTrip is called. When false, PickAssetForTrip is called
            // with the same trip and tag.
            if (this.validateOnly)
            {
                return await locationsService.ValidateAssetForTrip(AppData.CurrentAction.CastAs<SortTripAction>(), tag?.Value);
            }

            return await locationsService.PickAssetForTrip(AppData.CurrentAction.CastAs<SortTripAction>(), tag?.Value);
        }
    }
}
