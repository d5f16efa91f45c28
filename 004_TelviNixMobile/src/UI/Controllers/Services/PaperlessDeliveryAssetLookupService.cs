/*
 * Looks up an asset for a paperless delivery by delegating to a local-database lookup, then
 * applies delivery-specific checks before accepting it. The local result passes first through a
 * warning about assets held by another customer and then through a reserved-asset check. Either
 * check can replace it with an empty result whose asset is null, which marks the entry as
 * rejected. The device configuration is captured once at construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.Validators;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class PaperlessDeliveryAssetLookupService: IAssetLookupService
    {
        private readonly IAdapter adapter;
        private readonly AssetsEntryOptions assetEntryOptions;
        private readonly LocalDatabaseAssetLookupService localLookupService;
        private readonly DeviceConfig deviceConfig;

        public PaperlessDeliveryAssetLookupService(IAdapter adapter, AssetsEntryOptions assetEntryOptions)
        {
            this.adapter = adapter;
            this.assetEntryOptions = assetEntryOptions;

            // The local lookup is built with the paperless-delivery direction evaluator, so
            // direction rules for this flow apply inside the delegated lookup.
            var assetsDirectionEvaluator = IoC.Resolve<PaperlessDeliveryAssetDirectionEvaluator>();
            localLookupService = new LocalDatabaseAssetLookupService(adapter, assetsDirectionEvaluator);

            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        /// <summary>
        /// Always true, so callers learn that this service offers no online lookup.
        /// </summary>
        public bool IsOnlineLookupDisabled => true;

        public async Task<ItemEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, IAction action,
            AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true)
        {
            // All arguments pass through unchanged, and the local result is what the later checks
            // inspect.
            var assetEntryResult = await localLookupService.LookupAsset(assetId,
                    tag,
                    serialNumber,
                    action,
                    lastAsset,
                    returnsOnly,
                    barcodeScanner,
                    includeContainerChildren,
                    isShip,
                    notifyUser
                );
            
            var deliveryAction = action as DeliveryAction;
            // The warning applies only when the setting is on and the asset is not being shipped.
            // It also requires the asset's holder to differ from the order's holder; if the action
            // is not a delivery, the holder is compared against null.
            if (deviceConfig.WarnWhenReturningAssetsLocatedWithAnotherCustomer && !assetEntryResult.Asset.IsShip &&
                assetEntryResult.Asset.HolderId != deliveryAction?.Order.HolderId)
            {
                if (!await adapter.ConfirmAsync(
                        LocalizableStrings.ConfirmReturnAssetsFromOtherCustomerTitle,
                        LocalizableStrings.ConfirmReturnAssetsFromOtherCustomer, LocalizableStrings.Yes, LocalizableStrings.No))
                {
                    // Declining the prompt rejects the asset before the reservation check runs.
                    return new AssetEntryResult { Asset = null };
                }
            }

            if (await ShouldNotAddReservedAsset(assetEntryResult.Asset, deliveryAction))
            {
                return new AssetEntryResult { Asset = null };
            }

            return assetEntryResult;
        }
        
        /// <summary>
        /// Returns true when the asset should be rejected. The asset itself is checked first, and a
        /// rejection there ends the check at once; for a container, its contained assets are then
        /// checked as well.
        /// </summary>
        private async Task<bool> ShouldNotAddReservedAsset(AssetEntry assetEntry, DeliveryAction action)
        {
            var reservedAssets = action.ReservedAssets;
            var reservedAssetValidator = new ReservedAssetValidator(adapter, assetEntryOptions, reservedAssets);

            if (await reservedAssetValidator.ShouldNotAddAsset(assetEntry))
            {
                return true;
            }

            if (assetEntry is ContainerEntry containerEntry)
            {
                var invalidReservedAssets = new List<AssetEntry>();
                // Every contained asset is checked, and the failures are collected so the user
                // sees a single prompt instead of one per asset.
                foreach (var containedAsset in containerEntry.AssetsInContainer)
                {
                    if (await reservedAssetValidator.ShouldNotAddAsset(containedAsset))
                    {
                        invalidReservedAssets.Add(containedAsset);
                    }
                }
                
                if (invalidReservedAssets.Any())
                {
                    // For example, failing assets shown as "A" and "B" become "A, B" in the
                    // message.
                    var assetsString = string.Join(", ", invalidReservedAssets.Select(a => a.DisplayName));
                    var confirmMessage = LocalizableStrings.ContainerAssetNotReservedConfirmMessageX0.FormatUsing(assetsString);
                    
                    if (!await adapter.ConfirmAsync(
                            LocalizableStrings.AssetNotReservedConfirmTitle,
                            confirmMessage,
                            LocalizableStrings.Yes,
                            LocalizableStrings.No))
                    {
                        // Declining rejects the whole container; accepting falls through and keeps
                        // it.
                        return true;
                    }
                }
            }
            
            return false;
        }
    }
}
