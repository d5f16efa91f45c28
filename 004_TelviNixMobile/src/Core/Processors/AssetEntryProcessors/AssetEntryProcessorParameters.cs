/*
 * Groups the inputs for asset entry processing: an adapter, the current item entry result, a
 * barcode scanner and the pending asset results, held as plain settable properties.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class AssetEntryProcessorParameters
    {
        public IAdapter Adapter { get; set; }
        public ItemEntryResult ItemEntryResult { get; set; }
        public IBarcodeScanner BarcodeScanner { get; set; }
        public IEnumerable<ItemEntryResult> PendingAssets { get; set; }
    }
}
