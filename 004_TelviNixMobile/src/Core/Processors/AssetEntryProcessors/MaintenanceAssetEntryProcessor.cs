/*
 * Before an asset entry is accepted, asks the maintenance action to collect any property fields
 * the asset lacks, writing serial number edits back onto the asset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class MaintenanceAssetEntryProcessor : IAssetEntryProcessor
    {
        private readonly MaintenanceActionDecorator action;

        public MaintenanceAssetEntryProcessor(MaintenanceActionDecorator action)
        {
            // A null argument wraps whatever action is current when the processor is built, not
            // when it runs.
            this.action = action ?? new MaintenanceActionDecorator(AppData.CurrentAction);
        }

        public RfidScanAcceptance? AcceptRfidScansOverride => null;

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            // No asset, or a null or empty missing-field list, means nothing to collect and the
            // entry is accepted.
            var asset = parameters.ItemEntryResult?.Asset;
            if (asset is null) return true;

            var missingPropertyFieldIds = asset.MissingPropertyFieldIds ?? new List<int>();

            if (missingPropertyFieldIds.None())
                return true;

            return await action.CollectMissingProperties(
                parameters.Adapter,
                missingPropertyFieldIds,
                false,
                asset.SerialNumber, serial => asset.SerialNumber = serial);
        }
    }
}
