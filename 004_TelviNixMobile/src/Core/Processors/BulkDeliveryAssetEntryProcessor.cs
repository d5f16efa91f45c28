/*
 * Handles a scanned asset entry during a delivery when bulk tanks are tracked. For a bulk tank
 * entry, it compares the tank's holder with the delivery's holder. If the delivery has no holder
 * yet, it takes the tank's holder; if the two differ, it rejects the scan with an error. For a
 * shipping tank, it looks up the stored tank record, pauses the barcode scanner, and opens a modal
 * that collects delivery details prefilled from that record. It then replaces the entry's asset
 * with the updated bulk tank entry. Completed is set true when nothing more is needed; it is not
 * touched on a holder mismatch or an empty modal result.
 */
using ServiceStack;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Core.Processors
{
    public class BulkDeliveryAssetEntryProcessor : IAssetEntryProcessor
    {
        private readonly DeviceConfig deviceConfig;
        private readonly BulkTanksRepository bulkTanksRepository;
        private readonly INavigationProvider navigationProvider;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;
        private readonly HolderRepository holderRepository;

        public BulkDeliveryAssetEntryProcessor()
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            bulkTanksRepository = IoC.Resolve<BulkTanksRepository>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
            holderRepository = IoC.Resolve<HolderRepository>();
        }

        /// <summary>
        /// Forces single-scan RFID acceptance while this processor handles entries.
        /// </summary>
        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;
        public bool Completed { get; set; }
        private static DeliveryAction CurrentAction => AppData.CurrentAction as DeliveryAction;
        /// <summary>
        /// The order's holder takes precedence over the holder set on the action; when both are
        /// absent the result is null, which DeliveryHolderIsNotSet counts as not set.
        /// </summary>
        private static string CurrentDeliveryHolderStr => CurrentAction.Order?.HolderStr ?? CurrentAction.Holder?.MId;
        private static bool DeliveryHolderIsNotSet => CurrentDeliveryHolderStr.IsNullOrEmpty();

        public async Task ProcessAsync(IAdapter adapter, AssetEntryResult assetEntryResult, IBarcodeScanner barcodeScanner)
        {
            // Without bulk tank tracking, every entry is accepted unchanged.
            if (!deviceConfig.IsTrackingBulkTanks)
            {
                Completed = true;
                return;
            }

            if (!(assetEntryResult?.Asset is BulkTankEntry bulkTankEntry))
            {
                Completed = true;
                return;
            }

            // The first tank that carries a holder sets the delivery's holder, so later tanks are
            // compared against it; on that scan the mismatch check is skipped.
            if (DeliveryHolderIsNotSet && bulkTankEntry.HolderStr.HasValue())
            {
                SetHolderOnAction(bulkTankEntry.HolderStr);
            }
            else if (TankIsAtADifferentCustomer(bulkTankEntry))
            {
                // Returning here leaves Completed unchanged and the asset unmodified.
                string message = LocalizableStrings.BulkTankCustomerDoesNotMatchDeliveryMessageX0X1.FormatUsing(bulkTankEntry.HolderStr, CurrentDeliveryHolderStr);
                adapter.PlaySound(Sound.ScanFailed);
                await adapter.ShowErrorMessageAsync(message, LocalizableStrings.CannotAddBulkTankTitle);
                return;
            }

            // Only shipping entries go on to collect delivery details.
            if (!assetEntryResult.Asset.IsShip)
            {
                Completed = true;
                return;
            }

            adapter.PlaySound(Sound.SelectionNeeded);
            // May return null when no identifier matches; the dialog then opens with no product,
            // capacity or unit prefilled.
            var bulkTank = GetMatchingBulkTank(bulkTankEntry);
            await CollectBulkDeliveryInfo(adapter, assetEntryResult, bulkTank, barcodeScanner);
        }

        /// <summary>
        /// Uses the first identifier present, in this order: a positive asset id, then tag value,
        /// then serial number. For example, asset id 0 plus a tag falls through to the tag lookup.
        /// </summary>
        private BulkTank GetMatchingBulkTank(BulkTankEntry bulkTankEntry)
        {
            if (bulkTankEntry.AssetId.HasValue && bulkTankEntry.AssetId.Value > 0) return bulkTanksRepository.GetByAssetId(bulkTankEntry.AssetId.Value);
            if (bulkTankEntry.Tag.Value.HasValue()) return bulkTanksRepository.GetByTrackNum(bulkTankEntry.Tag.Value);
            if (bulkTankEntry.SerialNumber.HasValue()) return bulkTanksRepository.GetBySerialNumber(bulkTankEntry.SerialNumber);
            return null;
        }

        /// <summary>
        /// In-house tanks never conflict; any other tank conflicts only when the delivery already
        /// has a holder that differs from the tank's holder, ignoring case.
        /// </summary>
        private static bool TankIsAtADifferentCustomer(BulkTankEntry bulkTank)
        {
            if (bulkTank.IsInHouse) return false;
            return CurrentDeliveryHolderStr.HasValue() && !CurrentDeliveryHolderStr.EqualsIgnoreCase(bulkTank.HolderStr);
        }

        /// <summary>
        /// Falls back to a new Holder carrying only the string as MId when the repository has no
        /// match, and marks the holder as not keyed in.
        /// </summary>
        private void SetHolderOnAction(string bulkTankHolderStr)
        {
            var deliveryAction = CurrentAction;
            deliveryAction.Holder = holderRepository.GetByHolderStr(bulkTankHolderStr);
            if (deliveryAction.Holder == null)
            {
                deliveryAction.Holder = new Holder {MId = bulkTankHolderStr};
            }

            CurrentAction.KeyedInHolder = false;
        }

        private async Task CollectBulkDeliveryInfo(IAdapter adapter, AssetEntryResult assetEntryResult, BulkTank bulkTank, IBarcodeScanner barcodeScanner)
        {
            // The capacity unit is reloaded from the repository by id and also serves as the
            // initial volume unit.
            UnitOfMeasure maxCapacityUOM = bulkTank?.MaxCapacityUnitOfMeasure.NullOr(uom => unitOfMeasureRepository.Get(uom.Id));
            var barcodeScannerAdapter = adapter as IBarcodeScannerAdapter;

            try
            {
                // The scanner is stopped while the modal is open and restarted in finally even if
                // the modal throws; both steps happen only when the adapter is an
                // IBarcodeScannerAdapter, which RequestStart needs.
                if (barcodeScannerAdapter != null) barcodeScanner?.Stop();
                BulkDeliveryInfo bulkDeliveryInfo = await navigationProvider.ShowModalAsync<BulkDeliveryInfo>(
                    adapter,
                    MobileViews.CollectBulkDeliveryDetailsView,
                    new CollectBulkDeliveryDetailsOptions
                    {
                        ProductCodeName = bulkTank?.ProductCode?.Name,
                        MaxCapacity = bulkTank?.MaxCapacity,
                        MaxCapacityUnitOfMeasure = maxCapacityUOM,
                        VolumeUnitOfMeasure = maxCapacityUOM
                    }
                );
                // A null result leaves the entry and Completed unchanged.
                if (bulkDeliveryInfo != null)
                {
                    HandleEntry(assetEntryResult, bulkDeliveryInfo, bulkTank?.HolderStr);
                    Completed = true;
                }
            }
            finally
            {
                if (barcodeScannerAdapter != null) barcodeScanner?.RequestStart(barcodeScannerAdapter);
            }
        }

        private static void HandleEntry(AssetEntryResult assetEntryResult, BulkDeliveryInfo bulkDeliveryInfo, string holderStr)
        {
            // Rebuilds the entry as a bulk tank entry with the stored tank's holder string (null
            // when no record matched), then applies the collected details.
            BulkTankEntry bte = BulkTankEntry.FromAssetEntry(assetEntryResult.Asset, holderStr);
            bte.UpdateWith(bulkDeliveryInfo);
            assetEntryResult.Asset = bte;
        }
    }
}
