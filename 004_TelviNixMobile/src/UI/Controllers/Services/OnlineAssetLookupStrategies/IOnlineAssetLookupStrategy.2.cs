using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    /// <summary>
    /// OnlineLookupRequired says whether this strategy needs the network at all.
    /// </summary>
    public interface IOnlineAssetLookupStrategy
    {
        bool OnlineLookupRequired { get; }
        /// <summary>
        /// Returns an API response wrapper, so failures come back as data rather than exceptions.
        /// </summary>
        Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip);
    }
}
