/*
 * Lets the current action pick how an unknown asset is handled when it implements
 * IInterceptsUnknownAssetEntry; a null asset or any other action returns CallerHandles.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public static class UnknownAsset
    {
        public static async Task<UnknownAssetStrategy> DetermineStrategy(IAdapter adapter, AssetEntry asset)
        {
            if (asset != null && AppData.CurrentAction is IInterceptsUnknownAssetEntry interceptor)
            {
                return await interceptor.ChooseUnknownAssetStrategy(adapter, asset);
            }

            return UnknownAssetStrategy.CallerHandles;
        }
    }
}
