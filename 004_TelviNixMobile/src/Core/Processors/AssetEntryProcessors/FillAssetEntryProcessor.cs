/*
 * Template for fill processing: the public entry point runs three subclass steps in fixed order
 * (product code, measurement, custom asset info) and accepts the entry only if all return true.
 * For a container the steps run on each contained asset instead of on the container itself.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public abstract class FillAssetEntryProcessor : IAssetEntryProcessor
    {
        public virtual RfidScanAcceptance? AcceptRfidScansOverride => null;

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
        }

        private async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner)
        {
            if (itemEntryResult.IsContainer)
            {
                foreach (var containedAsset in itemEntryResult.Asset.CastAs<ContainerEntry>().AssetsInContainer)
                {
                    // Each contained asset gets a fresh result holding only the asset, so other
                    // fields of the container's result are not passed to the steps.
                    var containerAssetResult = new ItemEntryResult { Asset = containedAsset };

                    // The && chain short-circuits: the first false skips that asset's remaining
                    // steps and every later contained asset; an empty container returns true.
                    if (!(await AssignProductCode(adapter, containerAssetResult, barcodeScanner) &&
                          await CollectMeasurement(adapter, containerAssetResult, barcodeScanner) &&
                          await CollectCustomAssetInfo(adapter, containerAssetResult, barcodeScanner)))
                        return false;
                }

                return true;
            }

            return await AssignProductCode(adapter, itemEntryResult, barcodeScanner) &&
                   await CollectMeasurement(adapter, itemEntryResult, barcodeScanner) &&
                   await CollectCustomAssetInfo(adapter, itemEntryResult, barcodeScanner);
        }

        /// <summary>
        /// Subclasses return false to stop the fill for this entry.
        /// </summary>
        protected abstract Task<bool> AssignProductCode(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner);

        protected abstract Task<bool> CollectMeasurement(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner);

        protected abstract Task<bool> CollectCustomAssetInfo(IAdapter adapter, ItemEntryResult itemEntryResult,
            IBarcodeScanner barcodeScanner);
    }
}
