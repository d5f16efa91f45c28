/*
 * Checks a scanned bulk tank during a delivery and fills in its details. It makes sure tank
 * tracking is on, compares the tank's customer with the delivery's holder, finds the stored tank
 * record and opens a modal that collects delivery details, which are then written back onto the
 * entry. ProcessAsync reads the delivery action held in AppData and may set its holder.
 * GetProductCodeFromCustomInfo works on its own: it picks an asset's bulk product code from the
 * configured custom info, asking the user when needed, and returns the matching order lines along
 * with whether the asset should be added.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Enums;
using ServiceStack;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class BulkDeliveryAssetEntryProcessor : IAssetEntryProcessor
    {
	    private readonly DeviceConfig deviceConfig;
        private readonly BulkTanksRepository bulkTanksRepository;
        private readonly INavigationProvider navigationProvider;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;
        private readonly HolderRepository holderRepository;
        private readonly ProductCodeRepository productCodeRepository;
        /// <summary>
        /// Custom info entries of the ItemNumberForBulkFills type, loaded once in the constructor
        /// with ToList, so this instance does not see later changes in the repository.
        /// </summary>
        private readonly List<CustomInfo> itemNumberForBulkFillsCustomInfo;

        public BulkDeliveryAssetEntryProcessor()
        {
	        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            bulkTanksRepository = IoC.Resolve<BulkTanksRepository>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
            holderRepository = IoC.Resolve<HolderRepository>();
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            itemNumberForBulkFillsCustomInfo = IoC.Resolve<CustomInfoRepository>().GetByTypeId(CustomInfo.KnownTypes.ItemNumberForBulkFills).ToList();
        }

        /// <summary>
        /// Accepts only one RFID scan at a time for bulk deliveries.
        /// </summary>
        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

        /// <summary>
        /// Requires the current action to be a DeliveryAction: the `as` cast gives null otherwise,
        /// and the properties below then dereference it.
        /// </summary>
        private static DeliveryAction CurrentAction => AppData.CurrentAction as DeliveryAction;
        /// <summary>
        /// A holder string on the order wins over the holder set directly on the action.
        /// </summary>
        private static string? CurrentDeliveryHolderStr => CurrentAction.Order?.HolderStr ?? CurrentAction.Holder?.MId;
        private static bool DeliveryHolderIsNotSet => CurrentDeliveryHolderStr.IsNullOrEmpty();

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
        }

        private async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner? barcodeScanner)
        {
	        // Returning true accepts the entry unchanged, so nothing is checked when tanks are not
	        // tracked.
	        if (!deviceConfig.IsTrackingBulkTanks)
	        {
		        return true;
	        }

            // Non-tank entries pass through untouched; the pattern also binds the tank entry used
            // below.
            if (itemEntryResult?.Asset is not BulkTankEntry bulkTankEntry)
	        {
                return true;
	        }

            // The first scanned tank that carries a holder sets the holder for a delivery that has
            // none; when that happens, the customer mismatch check is skipped for this scan.
            if (DeliveryHolderIsNotSet && bulkTankEntry.HolderStr.HasValue())
            {
                SetHolderOnAction(bulkTankEntry.HolderStr);
            }
            else if (TankIsAtADifferentCustomer(bulkTankEntry))
            {
                // The message shows the tank's holder first and the delivery's holder second.
                var message = LocalizableStrings.BulkTankCustomerDoesNotMatchDeliveryMessageX0X1.FormatUsing(bulkTankEntry.HolderStr, CurrentDeliveryHolderStr);
                adapter.PlaySound(Sound.ScanFailed);
                await adapter.ShowErrorMessageAsync(message, LocalizableStrings.CannotAddBulkTankTitle);
                // Returning false rejects the scan, after a failure sound and an error dialog.
                return false;
            }

            // Only shipping entries go on to collect delivery details; other entries are accepted
            // as they are.
            if (!itemEntryResult.Asset.IsShip)
            {
                return true;
            }

            // A product code flagged as a bulk tank uses the AssetEntry lookup directly; otherwise
            // a selection sound plays first and the tank-entry lookup is used.
            if (itemEntryResult?.Asset?.ProductCode?.IsBulkTank == true)
            {
                var matchingBulkTank = GetMatchingBulkTankFromAssetEntry(itemEntryResult.Asset);
                return await CollectBulkDeliveryInfo(adapter, itemEntryResult, matchingBulkTank, barcodeScanner);
            }
            adapter.PlaySound(Sound.SelectionNeeded);
            var partialMatchingBulkTank = GetMatchingBulkTank(bulkTankEntry);
            return await CollectBulkDeliveryInfo(adapter, itemEntryResult, partialMatchingBulkTank, barcodeScanner);
        }

        /// <summary>
        /// Only the first key that is present is used, and there is no fallback if its lookup finds
        /// nothing. For example, AssetId 0 with tag "T1" searches only by track number.
        /// </summary>
        private BulkTank? GetMatchingBulkTank(BulkTankEntry bulkTankEntry)
        {
            // Attempt to match on Asset Id, Track Number, then Serial Number
            if (bulkTankEntry.AssetId is { } assetId and > 0)
            {
                return bulkTanksRepository.GetByAssetId(assetId);
            }
            if (bulkTankEntry.Tag.Value.HasValue())
            {
                return bulkTanksRepository.GetByTrackNum(bulkTankEntry.Tag.Value);
            }
            if (bulkTankEntry.SerialNumber.HasValue())
            {
                return bulkTanksRepository.GetBySerialNumber(bulkTankEntry.SerialNumber);
            }
            return null;
        }

        /// <summary>
        /// Same priority as GetMatchingBulkTank, applied to the base AssetEntry type.
        /// </summary>
        private BulkTank? GetMatchingBulkTankFromAssetEntry(AssetEntry bulkTankEntry)
        {
            // Attempt to match on Asset Id, Track Number, then Serial Number
            if (bulkTankEntry.AssetId is { } assetId and > 0)
            {
                return bulkTanksRepository.GetByAssetId(assetId);
            }
            if (bulkTankEntry.Tag.Value.HasValue())
            {
                return bulkTanksRepository.GetByTrackNum(bulkTankEntry.Tag.Value);
            }
            if (bulkTankEntry.SerialNumber.HasValue())
            {
                return bulkTanksRepository.GetBySerialNumber(bulkTankEntry.SerialNumber);
            }
            return null;
        }

        private static bool TankIsAtADifferentCustomer(BulkTankEntry bulkTank)
        {
            // An in-house tank never conflicts with the delivery customer.
            if (bulkTank.IsInHouse) return false;
            var sessionHasFingerprint = CurrentDeliveryHolderStr.HasValue();
            // With no holder on the delivery there is no conflict; otherwise the holder strings
            // are compared ignoring case.
            return sessionHasFingerprint && !CurrentDeliveryHolderStr.EqualsIgnoreCase(bulkTank.HolderStr);
        }

        private void SetHolderOnAction(string bulkTankHolderStr)
        {
            var action = CurrentAction;
            // An unknown holder string still produces a Holder, carrying only its MId.
            var holder = holderRepository.GetByHolderStr(bulkTankHolderStr) ?? new Holder { MId = bulkTankHolderStr };
            action.Holder = holder;
            // Marks the holder as coming from the scanned tank rather than typed in by the user.
            CurrentAction.KeyedInHolder = false;
        }

        private async Task<bool> CollectBulkDeliveryInfo(IAdapter adapter, ItemEntryResult itemEntryResult, BulkTank? bulkTank, IBarcodeScanner? barcodeScanner)
        {
            // Reloads the tank's capacity unit from the repository by id; this is null when there
            // is no matching tank or no unit.
            var lastEntryUnitOfMeasure = bulkTank?.MaxCapacityUnitOfMeasure.NullOr(uom => unitOfMeasureRepository.Get(uom.Id));
            // The scanner is paused only when the adapter is a barcode-scanner adapter and a
            // scanner was passed in.
            if (adapter is IBarcodeScannerAdapter && barcodeScanner != null)
            {
                await barcodeScanner.Pause();
            }
	        // The same unit pre-fills both the capacity and the volume fields; without a matching
	        // tank, every field starts empty.
	        var bulkDeliveryInfo = await navigationProvider.ShowModalAsync<BulkDeliveryInfo>(adapter, MobileViews.CollectBulkDeliveryDetails, new CollectBulkDeliveryDetailsOptions
	        {
		        ProductCodeName = bulkTank?.ProductCode?.Name,
		        MaxCapacity = bulkTank?.MaxCapacity,
		        MaxCapacityUnitOfMeasure = lastEntryUnitOfMeasure,
		        VolumeUnitOfMeasure = lastEntryUnitOfMeasure
	        });
	        // A null result means the modal closed without details, and the entry is rejected.
	        if (bulkDeliveryInfo is not null)
	        {
		        HandleEntry(itemEntryResult, bulkDeliveryInfo, bulkTank?.HolderStr);
		        return true;
	        }
	        return false;	
        }

        private static void HandleEntry(ItemEntryResult itemEntryResult, BulkDeliveryInfo bulkDeliveryInfo, string? holderStr)
        {
	        // Replaces the asset with a BulkTankEntry built from it and the stored tank's holder
	        // (null if no tank matched), then applies the collected details.
	        var itemEntry = BulkTankEntry.FromAssetEntry(itemEntryResult.Asset, holderStr);
	        itemEntry.UpdateWith(bulkDeliveryInfo);
	        itemEntryResult.Asset = itemEntry;
        }

        /// <summary>
        /// Returns the order lines that match the chosen bulk product code, plus a flag that is
        /// false when the user declined or cancelled.
        /// </summary>
        public async Task<(List<OrderLineItem>, bool addAsset)> GetProductCodeFromCustomInfo(IAdapter adapter, AssetEntry assetEntry, IAction? action, List<OrderLineItem>? orderLineItems = null)
        {
            var addAsset = true;
            // Returns skip bulk product selection: the bulk code is cleared and lines are matched
            // only on product code and owner flag.
            if (assetEntry.IsReturn == true)
            {
                assetEntry.BulkProductCode = null;
                return (((orderLineItems ?? new List<OrderLineItem>()).Where(oli =>
                    oli.ProductCode?.Id == assetEntry.ProductCode?.Id
                    && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId)).ToList(), addAsset);
            }

            // Keeps the entries whose ItemId equals the asset type of the asset's product code;
            // the query is deferred and re-evaluated each time it is enumerated.
            var assetTypeItemNumbers = itemNumberForBulkFillsCustomInfo.Where(ci => ci.ItemId == assetEntry.ProductCode?.AssetTypeId);
            if (assetTypeItemNumbers.None())
            {
                assetEntry.BulkProductCode = null;
				// Answering No stops the asset from being added and returns an empty list.
				if (!await adapter.ConfirmAsync(LocalizableStrings.Warning, LocalizableStrings.NoBulkFillProductsConfiguredWarning, LocalizableStrings.Yes, LocalizableStrings.No))
				{
					addAsset = false;
					return (new List<OrderLineItem>(), addAsset);
				}
                return ((orderLineItems ?? new List<OrderLineItem>()).Where(oli =>
                    oli.ProductCode?.Id == assetEntry.ProductCode?.Id
                    && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId).ToList(), addAsset);
            }

            if (assetTypeItemNumbers.Count() > 1)
            {
                var customInfo = new List<CustomInfoOption>();
                foreach(var info in assetTypeItemNumbers)
                {
	                // Each option carries the custom info Id, which the selection result is
	                // matched against through TId.
	                customInfo.Add(
		                new CustomInfoOption
		                {
							CustomAssetInfoTypeId = -1,
							DisplayName = info.DisplayValue,
							Id = info.Id,
							ValueToStore = info.Value,
		                });
                };
                var searchOptions = new SearchOptions
                {
                    SearchPlaceholder = LocalizableStrings.SelectBulkDelivered,
                    HideSearch = true,
                    NoneItemText = LocalizableStrings.NoneBulkItem,
                    NoneItemSecondaryText = LocalizableStrings.NoneBulkItemSecondary,
                    SearchType = SearchType.CustomList,
                    Items = customInfo.Cast<ISelectableItem>().ToList()
                };
                var searchResult = await navigationProvider.ShowModalAsync<ISearchResult>(adapter, MobileViews.SearchableList, searchOptions);
                var result = searchResult as SearchItem;
                // There are three outcomes: an item was picked, the "none" item was picked, or
                // there is no result, which cancels adding the asset.
                if (result?.IsNoneItem == false)
                {
	                // Narrows the list to the picked entry; its Value becomes the bulk product
	                // code, found by name or created with just that name.
	                assetTypeItemNumbers = assetTypeItemNumbers.Where(ati => ati.Id == result?.TId);
	                var info = assetTypeItemNumbers.FirstOrDefault();
                    assetEntry.BulkProductCode = productCodeRepository.GetByName(info?.Value, ProductSearchTypes.AllProductCodes) ??
                        new ProductCode { Name = info?.Value };
                }
                else if (result?.IsNoneItem ?? false)
                {
                    // Choosing none clears the list, so the lookup below finds no codes, and sets
                    // a bulk code with an empty name to filter lines by.
                    assetTypeItemNumbers = new List<CustomInfo>();
                    assetEntry.BulkProductCode = new ProductCode { Name = string.Empty };
                }
                else
                {
                    addAsset = false;
                    return (new List<OrderLineItem>(), addAsset);
                }
            }
            else
            {
                // Exactly one configured entry is used without asking the user.
                var info = assetTypeItemNumbers.FirstOrDefault();
                assetEntry.BulkProductCode = productCodeRepository.GetByName(info?.Value, ProductSearchTypes.AllProductCodes) ??
                    new ProductCode { Name = info?.Value };
            }
            var productCodesMatching = new List<ProductCode>();
            var matchingProductCodeFromOrderItems = new List<OrderLineItem>();
            if (orderLineItems == null)
            {
                orderLineItems = new List<OrderLineItem>();
            }

            // Resolves each entry's Value to a product code by name; names that do not resolve are
            // skipped.
            foreach (var assetTypeItemNumber in assetTypeItemNumbers)
            {
                var productCode = productCodeRepository.GetByName(assetTypeItemNumber.Value, ProductSearchTypes.AllProductCodes);
                if (productCode != null)
                {
                    productCodesMatching.Add(productCode);
                }
            }

            // Removes duplicates as ProductCode equality defines them, so two entries naming the
            // same code count once.
            productCodesMatching = productCodesMatching.Distinct().ToList();

            // With no resolved codes, lines must match the asset's product code, its owner flag
            // and the bulk code's display name.
            if (productCodesMatching.None())
            {
                return ((orderLineItems).Where(oli =>
                    oli.ProductCode?.Id == assetEntry.ProductCode?.Id
                    && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId
                    && oli.ProductCode?.ItemDisplayName == assetEntry.BulkProductCode?.ItemDisplayName).ToList(), addAsset);
            }

            // A single resolved code replaces the bulk product code and drives the line filter.
            if (productCodesMatching.Count == 1)
            {
                assetEntry.BulkProductCode = productCodesMatching.Single();
                return ((orderLineItems).Where(oli =>
                    oli.ProductCode?.Id == productCodesMatching.Single().Id
                    && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId
                    && oli.ProductCode?.ItemDisplayName == assetEntry.BulkProductCode?.ItemDisplayName).ToList(), addAsset);
            }

            if (productCodesMatching.Count > 1)
            {
                // Gathers lines for every candidate code. For example, with codes A and B and only
                // one line for A, the result holds that one line.
                foreach (var productCode in productCodesMatching)
                {
                    var matchingOrderItems = orderLineItems.Where(oli =>
                        oli.ProductCode?.Id == productCode.Id
                        && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId
                        && oli.ProductCode?.ItemDisplayName == assetEntry.BulkProductCode?.ItemDisplayName);
                    matchingProductCodeFromOrderItems.AddRange(matchingOrderItems);
                }
                // A single matching line decides the bulk code without asking the user.
                if (matchingProductCodeFromOrderItems.Count == 1)
                {
                    assetEntry.BulkProductCode = matchingProductCodeFromOrderItems.Single().ProductCode;
                    return (matchingProductCodeFromOrderItems, addAsset);
                }
                // Otherwise the user picks from a product code list limited to the candidate ids.
                var searchOptions = SearchOptions.AllProductCodes(action?.ActionId);
                searchOptions.LimitToIds = productCodesMatching.Select(pc => pc.Id).ToList();
                var pCodeResult = await navigationProvider.ShowModalAsync<SelectItemResult<ProductCode>>(
                    adapter, MobileViews.SelectProductCodeForAsset, searchOptions);
                if (pCodeResult?.Item != null)
                {
                    assetEntry.BulkProductCode = pCodeResult.Item;
                    return ((orderLineItems).Where(oli =>
                        oli.ProductCode?.Id == pCodeResult.Item?.Id
                        && oli.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId
                        && oli.ProductCode?.ItemDisplayName == assetEntry.BulkProductCode?.ItemDisplayName).ToList(), addAsset);
                }
            }
            // Reached when the product code picker returns nothing: the lines gathered above,
            // which may be zero or several, are returned and the asset is still added.
            return (matchingProductCodeFromOrderItems, addAsset);
        }
    }
}
