/*
 * Lets an action step in on unknown assets: it chooses a strategy for one asset given the adapter,
 * and receives the entered assets along with the action controller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IInterceptsUnknownAssetEntry
    {
        Task<UnknownAssetStrategy> ChooseUnknownAssetStrategy(IAdapter adapter, AssetEntry asset);
        void HandleEnteredAssets(IActionController controller, IReadOnlyList<AssetEntry> assets);
    }
}
