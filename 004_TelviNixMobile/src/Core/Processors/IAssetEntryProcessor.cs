/*
 * Describes a step run on an entered asset with the adapter, entry result and barcode scanner,
 * reporting through Completed whether it finished.
 */
using System.Threading.Tasks;

using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors
{
    public interface IAssetEntryProcessor
    {
        /// <summary>
        /// Nullable, so an implementation may give no RFID scan acceptance override.
        /// </summary>
        RfidScanAcceptance? AcceptRfidScansOverride { get; }

        bool Completed { get; set; }

        Task ProcessAsync(IAdapter adapter, AssetEntryResult assetEntryResult, IBarcodeScanner barcodeScanner);
    }
}
