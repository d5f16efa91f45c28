/*
 * Maps an AssetClassificationStrategy value to a concrete IAssetClassificationStrategy built from
 * the given adapter and entry options. Any other value yields null, so callers must check the
 * result before using it.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services.AssetClassificationStrategies
{
    public class AssetClassificationStrategyFactory
    {
        public static IAssetClassificationStrategy CreateAssetClassificationStrategy(AssetClassificationStrategy assetClassificationStrategy, IAdapter adapter, AssetsEntryOptions assetEntryOptions)
        {
            // Each call builds a new instance, so no strategy is shared between callers.
            return assetClassificationStrategy switch
            {
                AssetClassificationStrategy.CollectPaperlessDeliveryInfo => new PaperlessDeliveryAssetClassificationStrategy(adapter, assetEntryOptions),
                AssetClassificationStrategy.CollectProductCode => new CollectProductCodeAssetClassificationStrategy(adapter, assetEntryOptions),
                _ => null,
            };
        }
    }
}
