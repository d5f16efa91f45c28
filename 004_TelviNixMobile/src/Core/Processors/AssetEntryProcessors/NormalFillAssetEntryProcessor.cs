/*
 * Fill steps for normal fills: product code and custom asset info are left as they are, and every
 * step reports success.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class NormalFillAssetEntryProcessor : FillAssetEntryProcessor
    {
        protected override Task<bool> AssignProductCode(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner)
        {
            return Task.FromResult(true);
        }

        protected override Task<bool> CollectMeasurement(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner)
        {
            // When the server has already set a volume, the asset's volume is replaced by a new
            // default Measurement; otherwise it is left untouched. Either way the step succeeds.
            if (itemEntryResult.Asset.HasServerVolumeSet)
            {
                itemEntryResult.Asset.Volume = new Measurement();
            }

            return Task.FromResult(true);
        }

        protected override Task<bool> CollectCustomAssetInfo(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner)
        {
            return Task.FromResult(true);
        }
    }
}
