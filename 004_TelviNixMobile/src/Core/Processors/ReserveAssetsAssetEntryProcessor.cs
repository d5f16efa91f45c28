/*
 * Decides whether an entered asset can be reserved. An asset with no reserved-for order number
 * completes at once. An asset already reserved prompts the user through the adapter, and the
 * answer sets Completed. RFID input is limited to single scans.
 */
using System;
using System.Threading.Tasks;

using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors
{
    public class ReserveAssetsAssetEntryProcessor : IAssetEntryProcessor
    {
        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

        public bool Completed { get; set; }

        public async Task ProcessAsync(IAdapter adapter, AssetEntryResult assetEntryResult, IBarcodeScanner barcodeScanner)
        {
            if (assetEntryResult.Asset.ReservedForOrderNumber.DoesNotHaveValue())
            {
                Completed = true;
            }
            else
            {
                // The message fills in the order number the asset is already held for.
                var promptMessage = LocalizableStrings.AssetAlreadyReservedForX0ErrorMessage.FormatUsing(assetEntryResult.Asset.ReservedForOrderNumber);

                // The confirmation result is stored directly, so a declined prompt leaves
                // Completed false.
                Completed = await adapter.ConfirmAsync(LocalizableStrings.AssetAlreadyReservedErrorTitle, promptMessage, LocalizableStrings.Yes, LocalizableStrings.No);
            }
        }
    }
}
