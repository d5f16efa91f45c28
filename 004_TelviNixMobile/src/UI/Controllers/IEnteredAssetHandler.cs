/*
 * Contract to save a batch of asset entry results asynchronously, and to refresh.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IEnteredAssetHandler
    {
        Task SaveAssets(IEnumerable<AssetEntryResult> assetEntryResults);
        void Refresh();
    }
}
