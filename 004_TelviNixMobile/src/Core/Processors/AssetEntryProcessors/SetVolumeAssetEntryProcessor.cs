/*
 * Decides which scanned assets need a volume entered and prompts for each one in turn. For a
 * delivery action, GetAssetVolumeRequirements checks the scanned asset and, if it is a container,
 * each asset inside it. Each check returns whether to ask and which unit to preselect. Other
 * actions always ask for the scanned asset with no unit. The barcode scanner is paused before the
 * prompts, each prompt plays a sound and vibrates, and a confirmed measurement is stored on its
 * asset.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class SetVolumeAssetEntryProcessor : IAssetEntryProcessor
{
    private readonly INavigationProvider navigationProvider;
    private readonly IVibrationProvider vibrationProvider;
    private readonly DeviceConfig deviceConfig;
    private readonly UnitOfMeasureRepository unitOfMeasureRepository;
    /// <summary>
    /// Unit used when a line item gives a delivery volume without its own unit; it is fetched once
    /// at construction through GetDefaultUnitOfMeasure(1).
    /// </summary>
    private readonly UnitOfMeasure defaultVolumeUoM;

    public SetVolumeAssetEntryProcessor()
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        vibrationProvider = IoC.Resolve<IVibrationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
        defaultVolumeUoM = unitOfMeasureRepository.GetDefaultUnitOfMeasure(1);
    }

    /// <summary>
    /// Overrides RFID scan acceptance to single-scan-only while this processor is used.
    /// </summary>
    public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

    /// <summary>
    /// Returns the pair (ask for volume, unit to preselect). The checks run in order: branch
    /// transfers the device config does not collect volume for, transfers from a related holder, no
    /// matching line item, and then the line item itself. When no line item matches, the product
    /// code's flag decides unless a positive volume is already set. A positive delivery volume on
    /// the line item is copied onto the asset instead of prompting.
    /// </summary>
    private (bool, UnitOfMeasure?) GetAssetVolumeRequirements(DeliveryAction deliveryAction, AssetEntry assetEntry, IEnumerable<OrderLineItem>? lineItems = null)
    {
        UnitOfMeasure? assetUoM = null;

        if (deliveryAction.IsBranchTransfer && !deviceConfig.IsVolumeCollectedForBranchTransfer)
        {
            return (false, null);
        }

        if (assetEntry.IsTransferFromRelatedHolder)
        {
            return (false, null);
        }

        // If the lookup fails and the asset has no product code, control falls through to the null
        // check below.
        if (!deliveryAction.TryGetLineItemForAsset(assetEntry, lineItems, out OrderLineItem? lineItem) && assetEntry.ProductCode is not null)
        {
            // Example: an asset whose Volume.Value is 25 already has its volume, so it gets
            // (false, null) and no prompt.
            if (assetEntry.Volume?.Value > 0)
            {
                return (false, null);
            }
            return (assetEntry.ProductCode.IsVolumeRequiredDuringDelivery, null);
        }

        if (lineItem is null)
        {
            return (false, null);
        }

        if (lineItem.UnitOfMeasureId is not null)
        {
            assetUoM = unitOfMeasureRepository.Get(lineItem.UnitOfMeasureId.Value);
        }

        // Example: DeliveryVolume 40 with no UnitOfMeasureId sets the asset's volume to 40 in
        // defaultVolumeUoM, and no prompt follows.
        if (lineItem.DeliveryVolume is not null && lineItem.DeliveryVolume > 0)
        {
            assetEntry.Volume = new Measurement { Value = (decimal)lineItem.DeliveryVolume, UnitOfMeasure = (lineItem.UnitOfMeasureId is null) ? defaultVolumeUoM : assetUoM };
            return (false, null);
        }

        // Either the line item or the asset's product code can require a volume.
        bool collectVolume = lineItem.IsVolumeRequiredForDelivery || assetEntry.ProductCode?.IsVolumeRequiredDuringDelivery == true;

        if (collectVolume && assetEntry.Volume?.Value > 0)
        {
            // Records that volume was required without prompting, because a positive volume
            // already exists.
            assetEntry.WasVolumeRequiredDuringDelivery = true;
            return (false, null);
        }

        // assetUoM stays null when the line item has no unit, so the prompt gets no unit id to
        // preselect.
        return (collectVolume, assetUoM);
    }

    public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
    {
        return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
    }

    private async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner? barcodeScanner)
    {
        bool collectUnitOfMeasure = false;
        var assetsToCollectVolume = new List<(AssetEntry, UnitOfMeasure?)>();

        if (AppData.CurrentAction is DeliveryAction deliveryAction)
        {
            // Unit selection is offered only in deliveries and only when the device enables units
            // of measure; otherwise collectUnitOfMeasure stays false.
            collectUnitOfMeasure = deviceConfig.EnableUnitsOfMeasure;
            if (deliveryAction.Order?.IsOrderForAssetsNotReadyForSale == true)
            {
                return true;
            }

            // A missing asset, or one not flagged IsShip, needs no volume, so the step succeeds
            // without prompting.
            if (itemEntryResult?.Asset is null || !itemEntryResult.Asset.IsShip)
            {
                return true;
            }

            var (collectVolume, unitOfMeasure) = GetAssetVolumeRequirements(deliveryAction, itemEntryResult.Asset);

            if (collectVolume)
            {
                assetsToCollectVolume.Add((itemEntryResult.Asset, unitOfMeasure));
            }

            if (itemEntryResult.Asset is ContainerEntry containerEntry)
            {
                // Line items are read once and passed to every contained asset's check.
                IEnumerable<OrderLineItem>? lineItems = deliveryAction.GetLineItems(deliveryAction.Order);

                foreach (AssetEntry asset in containerEntry.AssetsInContainer)
                {
                    // Contained assets are checked independently of the container's own result, so
                    // the container and its contents can all be prompted.
                    var (containerCollectVolume, containerUnitOfMeasure) = GetAssetVolumeRequirements(deliveryAction, asset, lineItems);

                    if (containerCollectVolume)
                    {
                        assetsToCollectVolume.Add((asset, containerUnitOfMeasure));
                    }
                }
            }

            if (!assetsToCollectVolume.Any())
            {
                return true;
            }
        }
        else
        {
            // Outside deliveries the scanned asset is always prompted, with no preselected unit.
            assetsToCollectVolume.Add((itemEntryResult.Asset, null));
        }

        if (assetsToCollectVolume.None())
        {
            return true;
        }

        // The scanner is paused only when the adapter is a barcode-scanner adapter and a scanner
        // was passed in.
        if (adapter is IBarcodeScannerAdapter && barcodeScanner != null)
        {
            await barcodeScanner.Pause();
        }

        foreach (var assetInfo in assetsToCollectVolume)
        {
            adapter.PlaySound(Sound.SelectionNeeded);
            vibrationProvider.VibrateSelectionNeeded();

            // The prompt text names the asset with its product code. Item2's id, when present,
            // preselects the unit.
            Measurement? assetVolume = await navigationProvider.ShowModalAsync<Measurement>(
                adapter,
                MobileViews.CollectMeasurement,
                CollectMeasurementOptions.Volume(
                    collectUnitOfMeasure,
                    assetInfo.Item2?.Id,
                    LocalizableStrings.EnterVolumeForAsset.FormatUsing(assetInfo.Item1.DisplayNameWithProductCode)));

            if (assetVolume != null)
            {
                // Both flags are set for every entered value, including values entered outside
                // deliveries.
                assetInfo.Item1.WasVolumeRequiredDuringDelivery = true;
                assetInfo.Item1.WasVolumeCollected = true;
                assetInfo.Item1.Volume = assetVolume;
            }
            else
            {
                // Cancelling returns false at once, so later assets are not prompted and earlier
                // ones keep the volumes already entered.
                return false;
            }
        }

        return true;
    }
}
