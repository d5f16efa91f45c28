/*
 * Sets the contract for asset lookup strategies: a flag that says whether the network is needed,
 * and an Execute call that turns a tag or serial number into asset search results.
 * CanPerformLocalLookup is simply the negation of that flag.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public interface IOnlineAssetLookupStrategy
    {
        /// <summary>
        /// Says whether this strategy needs the network at all.
        /// </summary>
        bool OnlineLookupRequired { get; }

        Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip);
    }

    public static class OnlineAssetLookupStrategyExtensions
    {
        public static bool CanPerformLocalLookup(this IOnlineAssetLookupStrategy command)
        {
            return !command.OnlineLookupRequired;
        }
    }
}
