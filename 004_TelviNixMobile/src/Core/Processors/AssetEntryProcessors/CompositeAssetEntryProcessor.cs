/*
 * Chains asset-entry processors, running each in list order on the same parameters; the cascade
 * mode decides whether a false result ends the chain.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class CompositeAssetEntryProcessor : IAssetEntryProcessor
    {
        [JsonProperty]
        readonly CascadeMode cascadeMode;

        [JsonProperty]
        readonly List<IAssetEntryProcessor> processors;

        public CompositeAssetEntryProcessor(IEnumerable<IAssetEntryProcessor> processors,
            CascadeMode cascadeMode = CascadeMode.StopIfNotComplete)
        {
            this.processors = processors.ToList();
            this.cascadeMode = cascadeMode;
            // Members returning null are ignored; if none set an override, Min over the empty
            // sequence gives null, otherwise the lowest enum value wins.
            AcceptRfidScansOverride =
                this.processors.Where(p => p.AcceptRfidScansOverride.HasValue).Min(r => r.AcceptRfidScansOverride);
        }

        public RfidScanAcceptance? AcceptRfidScansOverride { get; }

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            foreach (var processor in processors)
            {
                // Example: if the second of three returns false, StopIfNotComplete skips the third
                // and returns false; ContinueIfNotComplete runs all three and returns true.
                if (!await processor.ProcessAsync(parameters) && cascadeMode == CascadeMode.StopIfNotComplete)
                    return false;
            }

            return true;
        }

        public enum CascadeMode
        {
            StopIfNotComplete,
            ContinueIfNotComplete
        }
    }
}
