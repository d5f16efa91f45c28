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
    public partial interface IOnlineAssetLookupStrategy
    {
    }
}
