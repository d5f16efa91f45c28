/*
 * Tracks the assets entered during a delivery, split into ship and return modes, and keeps one
 * Items list consistent as assets are rescanned, moved between modes or scanned as containers
 * whose contents overlap existing entries. AddAsset reuses an entry with the same tag, or asks
 * AssetEntryService to resolve the tag and falls back to a placeholder entry. AddAssetInternal
 * then either flips the mode of an existing match or runs the bulk delivery processor to add a new
 * entry. Items and LastEnteredAsset are shared state that the count properties read, so the counts
 * follow the list SetItems last installed plus every in-place change made afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class DeliveryItemService
    {
        private readonly IAdapter adapter;

        private readonly AssetEntryService assetEntryService;

        private readonly IVibrationProvider vibrationProvider;
        private readonly AssetAlertDisplayService assetAlertDisplayService;
        /// <summary>
        /// Invoked with false when asset resolution fails; whether it is null also sets the second
        /// argument of the error result.
        /// </summary>
        private readonly Action<bool> notifyUser;
        /// <summary>
        /// Vibration, alert display and device configuration come from the IoC container; the entry
        /// service allows a secondary add-new only when the device configuration enables it,
        /// validates containers and disallows bulk tank classifications.
        /// </summary>
        public DeliveryItemService(IAdapter adapter, List<IEnteredItem> existingItems, Action<bool> notifyUser)
        {
            this.adapter = adapter;
            this.notifyUser = notifyUser;
            this.vibrationProvider = IoC.Resolve<IVibrationProvider>();

            this.assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();

            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            this.assetEntryService = new AssetEntryService(
                adapter, 
                new AssetsEntryOptions {
                    AllowSecondaryAddNew = deviceConfig.DeliveryEnableSecondaryAddNew,
		            CanValidateContainers = true,
                    DisallowBulkTankClassifications = true
                }
            );

            // Passing false leaves LastEnteredAsset null, so LastAddedAssetInfo does not report a
            // preloaded item as just entered.
            SetItems(existingItems, false);
        }

        public List<IEnteredItem> Items { get; private set; }

        public AssetEntry LastEnteredAsset { get; private set; }

        /// <summary>
        /// Serialized assets, including container contents, plus non-serialized and not-scanned
        /// quantities.
        /// </summary>
        public decimal ShipCount => AssetListExtensions.ShipCount(SerializedAssets) + NonSerializedShipCount;

        public int ReturnCount => AssetListExtensions.ReturnCount(SerializedAssets.OfType<IEnteredAsset>()) + NonSerializedReturnCount;
        
        /// <summary>
        /// A not-scanned asset inside a container is counted here only if no top-level not-scanned
        /// item has the same UniqueId. For example, if a container holds not-scanned A and B and
        /// Items already has A at top level, only B is added from the container.
        /// </summary>
        private decimal NonSerializedShipCount
        {
            get
            {
                // Materialized once, so the NotScanned filter is not rerun for every container
                // candidate.
                var existingNotScanned = Items.NotScanned().ToList();
                return Items.NonSerialized().ShipCount() + 
                       Items.OfType<ContainerEntry>().Sum(c => c.NotScannedAssetsInContainer
                                                                .Where(ns => existingNotScanned.All(e => e.UniqueId != ns.UniqueId))
                                                                .ShipCount());
            }
        }

        private int NonSerializedReturnCount
        {
            get
            {
                var existingNotScanned = Items.NotScanned().ToList();
                return Items.NonSerialized().OfType<IEnteredAsset>().ReturnCount() + 
                       Items.OfType<ContainerEntry>().Sum(c => c.NotScannedAssetsInContainer
                                                                .Where(ns => existingNotScanned.All(e => e.UniqueId != ns.UniqueId))
                                                                .ReturnCount());
            }
        }

        /// <summary>
        /// Except also removes duplicate entries by equality, so an asset reached both directly and
        /// through a container counts once. Containers marked to skip the record drop out, but
        /// their contents still count.
        /// </summary>
        private IEnumerable<IEnteredAsset> SerializedAssets => Items.OfType<AssetEntry>().AndContainedAssets()
                                                               .Except(Items.OfType<IEnteredAsset>()
                                                                   .Where(i => i is ContainerEntry { SkipAddingContainerToRecord: true }))
                                                               .OfType<IEnteredAsset>();

        public string LastAddedAssetInfo => assetEntryService.FormatLastAssetInfo(LastEnteredAsset, false);

        private IEnumerable<AssetEntry> CurrentModeAssets(bool isShip)
        {
            return isShip 
                ? Items.OfType<AssetEntry>().Shipped()
                : Items.OfType<AssetEntry>().Returned();
        }
        
        private IEnumerable<AssetEntry> OtherModeAssets(bool isShip)
        {
            return isShip 
                ? Items.OfType<AssetEntry>().Returned()
                : Items.OfType<AssetEntry>().Shipped();
        }

        /// <summary>
        /// The list is held by reference, so later Add and Remove calls change the caller's list;
        /// null is replaced by a new empty list. With setLastAsset, the last AssetEntry in list
        /// order becomes LastEnteredAsset, or null if there is none.
        /// </summary>
        public void SetItems(List<IEnteredItem> enteredItems, bool setLastAsset)
        {
            Items = enteredItems ?? new List<IEnteredItem>();
            if (setLastAsset)
            {
                LastEnteredAsset = Items.OfType<AssetEntry>().LastOrDefault();
            }
        }

        public async Task<ItemEntryResult> AddAsset(Tag tag, string serialNumber, bool isShip, IBarcodeScanner barcodeScanner = null)
        {
             var hasNotNotified = true;
             
            // A tag that is already entered skips server resolution and alerts, and hasNotNotified
            // stays true, so the success result reports HasNotified as false.
            var asset = Items.OfType<AssetEntry>().SingleOrDefault(a => a.Tag != null && a.Tag.Equals(tag));
             if (asset == null)
             {
                 var result = await assetEntryService.ResolveAsset(AppData.CurrentAction, tag, serialNumber, null, false, barcodeScanner,
                     Items.OfType<AssetEntry>(), true, isShip, true);
                 // On a resolution error nothing is added; the toast and callback run before the
                 // error result returns.
                 if (result.HasError)
                 {
                     adapter.ShowToast(result.ErrorMessage);
                     notifyUser?.Invoke(false);
                     return new ItemEntryResult(result.ErrorMessage, notifyUser != null);   
                }
                 await assetAlertDisplayService.ProcessAlerts(adapter, result, barcodeScanner);
                 // When resolution returns no asset, a placeholder with the unidentified product
                 // code is entered instead.
                 asset = result.Asset ?? CreateNewAsset(tag, serialNumber, isShip);
                 hasNotNotified = result.HasNotNotified;
            }

            return await AddAssetInternal(asset, isShip, hasNotNotified, barcodeScanner);
        }

        /// <summary>
        /// Builds a placeholder entry stamped with the current UTC time and marked for the
        /// requested mode.
        /// </summary>
        private AssetEntry CreateNewAsset(Tag tag, string serialNumber, bool isShip)
        {
            return new AssetEntry
            {
                Tag = tag,
                SerialNumber = serialNumber,
                EnteredAt = DateTime.UtcNow,
                ProductCode = DeliveryListController.UnidentifiedProductCode,
                IsShip = isShip
            };
        }
        
        private async Task<ItemEntryResult> AddAssetInternal(AssetEntry asset, bool isShip, bool shouldNotifyOnSuccess, IBarcodeScanner barcodeScanner)
        {
            // Check if already added in current mode
            if (CurrentModeAssets(isShip).Any(ae => ae.Equals(asset)))
            {
                // An asset already present in the current mode is rejected with a message, and
                // Items and LastEnteredAsset stay unchanged.
                return new ItemEntryResult(LocalizableStrings.AssetAlreadyAdded.FormatUsing(asset.DisplayName), false);
            }

            // Get existing assets
            var match = OtherModeAssets(isShip).SingleOrDefault(a => a.Equals(asset)) 
                                  ?? SerializedAssets.OfType<AssetEntry>().SingleOrDefault(a => a.IsInContainer && a.Equals(asset));

            // If match, change ship/return, otherwise add
            if (match != null)
            {
                // SetShipReturn may prompt the user. The match then replaces the incoming asset,
                // so the container handling and bulk tank steps below act on the stored entry and
                // not on a duplicate.
                await SetShipReturn(match, isShip);
                match.EnteredAt = DateTime.UtcNow;
                asset = match;
            }
            else
            {
                // A null result means the processor declined. An empty message with a true flag is
                // returned, and Items is left untouched.
                var addResult = await ProcessAddAsset(asset, barcodeScanner);
                if (addResult != null)
                {
                    // The asset is read back from the result object the processor received, so the
                    // entry added to Items is whatever that result holds after processing.
                    asset = addResult.Asset;
                    Items.Add(asset);
                }
                else
                {
                    return new ItemEntryResult(string.Empty,  true);
                }
            }

            // If container, remove any existing, add all
            if (asset is ContainerEntry container)
            {
                // Top-level entries that the container lists are removed, so they are counted
                // through the container only. Example: A is scanned alone, then a container
                // holding A is scanned; A's own entry leaves Items and SerializedAssets still
                // reaches A through the container. Both lists are built with ToList before any
                // removal, so Items is not changed while it is being enumerated.
                var existingAssets = Items.Where(a => container.AssetsInContainer.Any(ac => ac.Equals(a))).ToList();
                var existingNotScanned = Items.OfType<NotScannedAssetEntry>()
                    .Where(ns => container.NotScannedAssetsInContainer.Any(nsc => nsc.UniqueId == ns.UniqueId))
                    .ToList();

                foreach (var existingAsset in existingAssets)
                {
                    Items.Remove(existingAsset);
                }
                
                foreach(var existingNS in existingNotScanned)
                    Items.Remove(existingNS);
                
            }

            // If bulk tank, retrieve product code
            if (asset.ProductCode?.IsBulkTank ?? false)
            {
                // If the user does not choose a product code, a failure message is returned.
                // Changes already made to Items stay in place; only LastEnteredAsset is not
                // updated.
                var bulkProcessor = new BulkDeliveryAssetEntryProcessor();
                var productCodeData = await bulkProcessor.GetProductCodeFromCustomInfo(adapter, asset, AppData.CurrentAction);

                if (!productCodeData.addAsset)
                {
                    return new ItemEntryResult(
                        GetFailureToSelectBulkDelivered(asset.Tag),
                        false);
                }

            }

            LastEnteredAsset = asset;

            // HasNotified is the inverse of shouldNotifyOnSuccess, so notifying assets from
            // resolution are marked as not yet notified.
            return new ItemEntryResult(asset, ServerFlag.None) {
                HasNotified = !shouldNotifyOnSuccess
            };
        }

        /// <summary>
        /// Wraps the entry in a fresh result and hands it, with the adapter and scanner, to the
        /// bulk delivery processor; a false return becomes null.
        /// </summary>
        private async Task<ItemEntryResult> ProcessAddAsset(AssetEntry assetEntry, IBarcodeScanner barcodeScanner)
        {
            var addProcessor = new BulkDeliveryAssetEntryProcessor();

            var itemEntryResult = new ItemEntryResult
            {
                Asset = assetEntry
            };
            
            var assetProcessorParameters = new AssetEntryProcessorParameters();
            assetProcessorParameters.Adapter = adapter;

            assetProcessorParameters.ItemEntryResult = itemEntryResult;
            assetProcessorParameters.BarcodeScanner = barcodeScanner;

            var success = await addProcessor.ProcessAsync(assetProcessorParameters);

            return success ? itemEntryResult : null;
        }

        /// <summary>
        /// A null tag, or any entry method other than Scanned, selects the manual entry message.
        /// </summary>
        private static string GetFailureToSelectBulkDelivered(Tag tag)
        {
            return (tag?.EntryMethod == EntryMethod.Scanned
                ? LocalizableStrings.FailureToClassifyScanMessage
                : LocalizableStrings.FailureToClassifyManualEntryMessage);
        }

        /// <summary>
        /// Handles three cases: a container switches together with its contents, an asset inside a
        /// container may be pulled out of it, and a plain asset simply flips mode.
        /// </summary>
        private async Task SetShipReturn(AssetEntry asset, bool isShip)
        {
            var modeString = isShip ? LocalizableStrings.ModeShip : LocalizableStrings.ModeReturn;

            // Asset that is container
            if (asset is ContainerEntry container)
            {
                asset.IsShip = isShip;
                // If this is ship, notify the user so they can choose to skip adding container to record
                if (isShip)
                {
                    // In ship mode the user chooses whether the container stays with the customer;
                    // answering No sets the skip flag, which removes the container itself from
                    // SerializedAssets while its contents still count.
                    adapter.PlaySound(Sound.SelectionNeeded);
                    vibrationProvider.VibrateSelectionNeeded();
                    
                    var addContainerToRecord = await adapter.ConfirmAsync(LocalizableStrings.ContainerDelivery,
                        LocalizableStrings.LeaveContainerWithCustomer.FormatUsing(container.Tag.Value),
                        LocalizableStrings.Yes, LocalizableStrings.No);

                    container.SkipAddingContainerToRecord = !addContainerToRecord;
                }
                else
                {
                    // Returning a container always clears the skip flag, so it counts again.
                    container.SkipAddingContainerToRecord = false;
                }
                
                // Each contained asset and any top-level entry with the same AssetId are switched,
                // so both views agree on the mode.
                container.AssetsInContainer.Each(a => {
                    a.IsShip = isShip;

                    var entry = Items.OfType<AssetEntry>().SingleOrDefault(e => e.AssetId == a.AssetId);
                    if (entry != null)
                        entry.IsShip = isShip;
                });
                
                container.NotScannedAssetsInContainer.Each(ns => {
                    ns.IsShip = isShip;
                    
                    var item = Items.OfType<NotScannedAssetEntry>().SingleOrDefault(e => e.UniqueId == ns.UniqueId);
                    if (item != null)
                        item.IsShip = isShip;
                });

                // Display message informing the user of mode switch
                adapter.ShowToast(LocalizableStrings.SwitchedModeWarningMessage.FormatUsing(asset.DisplayName, modeString));
            }
            else if (asset.IsInContainer)
            {
                        // If the user declines, nothing in the asset or container changes here,
                        // but AddAssetInternal still refreshes EnteredAt and reports the match as
                        // entered.
                        var remove = await adapter.ConfirmAsync(LocalizableStrings.RemoveAssetFromContainerTitle,
                        LocalizableStrings.RemoveAssetFromContainerMessage.FormatUsing(isShip ? LocalizableStrings.ButtonShip : LocalizableStrings.ButtonReturn),
                        LocalizableStrings.Yes, LocalizableStrings.No);
                        if (remove) {
                           asset.IsShip = isShip;
                            asset.IsInContainer = false;
                            
                            // The owning container is looked up in either list, because an asset
                            // can appear in the container's entries, in its API asset list, or in
                            // both; it is detached from every list that holds it.
                            var containerLog = Items.OfType<ContainerEntry>().SingleOrDefault(c => c.HasChildren
                                && (c.AssetsInContainer.Any(a => a.Equals(asset))
                                    || c.Container.ContainerAssets.Any(ca => ca.AssetId == asset.AssetId)));
                            var assetFound = containerLog?.AssetsInContainer?.SingleOrDefault(a => a.Equals(asset));

                            if (assetFound != null)
                            {
                                containerLog.AssetsInContainer.Remove(assetFound);
                            }
                            
                            var containerApi = containerLog?.Container?.ContainerAssets?.SingleOrDefault(ca => ca.AssetId == asset.AssetId);
                            if (containerApi != null) 
                            {
                                containerLog.Container.ContainerAssets.Remove(containerApi);
                            }
                            
                            // Added as its own item, so it is counted in its new mode apart from
                            // the container.
                            Items.Add(asset);
                        }
            } 
            else
            {
                // A plain asset gets a toast naming the new mode, then its mode flag is flipped.
                adapter.ShowToast(LocalizableStrings.SwitchedModeWarningMessage.FormatUsing(asset.DisplayName, modeString));
                asset.IsShip = isShip;
            }
        }
    }
}
