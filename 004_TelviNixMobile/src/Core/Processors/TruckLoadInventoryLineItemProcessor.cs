/*
 * Builds a truck's inventory line items from its loads and adds amendment rows to that list.
 * AggregateLoadLineItems walks each load's product code items and hard good items. For each one it
 * passes a match predicate and a row-building callback to MapLoadLineItemToInventoryLineItem,
 * which hands them to ProcessLineItem. ProcessLineItem either adds the quantity onto a matching
 * row or appends a new row. InsertAmendItemForActionLineItems puts one amendment row at the front
 * of a list, sized to fill the gap between an amended quantity and the rows it matches.
 * MapProductEntryResultToAmendLineItem builds that amended item from a product entry result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.Core.Processors
{
    public class TruckLoadInventoryLineItemProcessor
    {
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        private readonly TruckLoadInventoryLineItemFactory lineItemFactory;

        /// <summary>
        /// Resolves both collaborators from IoC: the repository is used to build hard good rows,
        /// and the factory to build product code rows.
        /// </summary>
        public TruckLoadInventoryLineItemProcessor()
        {
            this.hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
            this.lineItemFactory = IoC.Resolve<TruckLoadInventoryLineItemFactory>();
        }

        public List<TruckLoadInventoryLineItem> AggregateLoadLineItems(List<TruckLoadWithInventory> loads)
        {
            // A null or empty list gives null rather than an empty list, so callers must check for
            // null. A non-empty list whose items all have zero quantity gives an empty list.
            if (loads == null || loads.Count == 0)
            {
                return null;
            }

            var inventoryLineItemList = new List<TruckLoadInventoryLineItem>();
            foreach (var load in loads)
            {
                var productCodeItems = load.ProductCodeLineItems;
                if (productCodeItems != null && productCodeItems.Count > 0)
                {
                    // Only zero quantities are skipped; negative quantities pass through and are
                    // summed like any other.
                    foreach (var loadItem in productCodeItems.Where(l => l.Quantity != 0))
                    {
                        // Product code rows merge only with non-hard-good rows that share the
                        // amended flag, product code, lot, cross reference, track number and full
                        // return flag. Example: two unamended loads each carry code 7, lot A, with
                        // quantities 3 and 2 and no cross reference or track number; they give one
                        // row with QuantityOnTruck 5.
                        MapLoadLineItemToInventoryLineItem(
                            inventoryLineItemList,
                            loadItem,
                            null,
                            inventoryItem => inventoryItem.AmendedLineItem == load.AmendedLineItem
                                && inventoryItem.ProductCodeId == loadItem.ProductCode.TId
                                && inventoryItem.LotNumber == loadItem.LotNumber
                                && inventoryItem.CrossRef == loadItem.CrossRef
                                && inventoryItem.TrackNum == loadItem.TrackNum
                                && inventoryItem.IsFullReturn == loadItem.IsFullReturn
                                && !inventoryItem.IsHardGood,
                            () => lineItemFactory.CreateFromLoadItem(load, loadItem)
                        );
                    }
                }

                var hardGoodItems = load.HardGoodItems;
                if (hardGoodItems != null && hardGoodItems.Count > 0)
                {
                    foreach (var loadItem in hardGoodItems.Where(l => l.Quantity != 0))
                    {
                        // Hard good rows match on amended flag, product code and lot, and only
                        // against other hard good rows. So a product code row and a hard good row
                        // with the same id stay separate.
                        MapLoadLineItemToInventoryLineItem(
                            inventoryLineItemList,
                            null,
                            loadItem,
                            inventoryItem => inventoryItem.AmendedLineItem == load.AmendedLineItem
                                && inventoryItem.ProductCodeId == loadItem.ProductCode.TId
                                && inventoryItem.LotNumber == loadItem.LotNumber
                                && inventoryItem.IsHardGood,
                            () =>
                            {
                                // When the repository has no code for the id, the row falls back
                                // to the load item's TId and MId and the localized unknown product
                                // code description.
                                var productCode = hardGoodProductCodeRepository.Get(loadItem.ProductCode.TId);
                                return new TruckLoadInventoryLineItem
                                {
                                    AmendedLineItem = load.AmendedLineItem,
                                    HardGoodProductCode = productCode,
                                    IsHardGood = true,
                                    LoadedAt = load.EffectiveDate,
                                    LotNumber = loadItem.LotNumber,
                                    ProductCodeDescription = productCode?.Description ?? LocalizableStrings.UnknownProductCode,
                                    ProductCodeId = productCode?.Id ?? loadItem.ProductCode.TId,
                                    ProductCodeName = productCode?.Name ?? loadItem.ProductCode.MId,
                                    QuantityOnTruck = loadItem.Quantity,
                                    TripNumber = load.TripNumber
                                };
                            }
                        );
                    }
                }
            }

            return inventoryLineItemList;
        }

        public List<TruckLoadInventoryLineItem> InsertAmendItemForActionLineItems(List<TruckLoadInventoryLineItem> lineItems, TruckLoadAmendLineItem amendedLineItem)
        {
            // Trip number comes from the first row, or is null for an empty list.
            var tripNumber = lineItems.FirstOrDefault()?.TripNumber;

            // We only need the items that have the same product code id
            var selectedItems = lineItems.Where(item => item.ProductCodeId == amendedLineItem.ProductCodeId && item.IsHardGood == amendedLineItem.IsHardGood).ToArray();

            // And we want to save the total quantity on the truck of the selected items
            var totalSelectedCountOnTruck = selectedItems.Sum(li => li.QuantityOnTruck);

            // The date for this load is the oldest of the loads we're amending
            var earliestLoadTime = lineItems.Any() ? lineItems.Min(li => li.LoadedAt) : DateTime.UtcNow;

            // When matching rows exist, their earliest load time replaces the earliest time across
            // all rows. With no rows at all, the current UTC time is used.
            if (selectedItems.Any())
            {
                earliestLoadTime = selectedItems.Min(li => li.LoadedAt);
            }

            if (amendedLineItem.IsHardGood)
            {
                // The new row carries only the code's Id, falling back to the amended item's id
                // when the repository has no code for it.
                var productCode = hardGoodProductCodeRepository.Get(amendedLineItem.ProductCodeId);

                // The new row makes up the difference between the amended quantity and what the
                // matching rows already hold. Amended 10 against rows of 4 and 3 gives 3, and an
                // amended quantity below the matched total gives a negative row.
                var inventoryLineItem = new TruckLoadInventoryLineItem
                {
                    AmendedLineItem = true,
                    HardGoodProductCode = new HardGoodProductCode
                    {
                        Id = productCode?.Id ?? amendedLineItem.ProductCodeId
                    },
                    IsHardGood = amendedLineItem.IsHardGood,
                    IsNewLineItemFromSecondaryWorkflow = true,
                    IsUnsavedAmendItem = true,
                    LoadedAt = earliestLoadTime,
                    ProductCodeDescription = amendedLineItem.ProductCodeDescription,
                    ProductCodeId = amendedLineItem.ProductCodeId,
                    ProductCodeName = amendedLineItem.ProductCodeName,
                    QuantityOnTruck = amendedLineItem.QuantityOnTruck - totalSelectedCountOnTruck,
                    Selected = true,
                    TripNumber = tripNumber
                };

                // The row is inserted at index 0 of the caller's list, which is changed in place
                // and also returned.
                lineItems.Insert(0, inventoryLineItem);
                return lineItems;
            }

            // Product code amendments are built by the factory from the same trip number, matched
            // total and earliest load time.
            var newLineItem = lineItemFactory.CreateFromAmendedLineItem(amendedLineItem, tripNumber, totalSelectedCountOnTruck, earliestLoadTime);

            lineItems.Insert(0, newLineItem);
            return lineItems;
        }

        public TruckLoadAmendLineItem MapProductEntryResultToAmendLineItem(ProductEntryResult entry)
        {
            // When both entries are present, the hard good entry takes precedence for every field
            // below.
            var hasHg = entry.HardGoodEntry != null;
            var hasPc = entry.NotScannedEntryResult != null;
            if (!hasPc && !hasHg)
            {
                return null;
            }
            var hardGoodEntry = entry.HardGoodEntry;
            // Only the first not-scanned asset is used; any others are ignored.
            var asset = hasPc ? entry.NotScannedEntryResult.Assets.FirstOrDefault() : null;

            // This is reached when only a not-scanned result is present and its asset list is
            // empty.
            if (asset == null && hardGoodEntry == null)
            {
                throw new ArgumentNullException("TruckLoadInventoryLineItemProcessor.MapProductEntryResultToAmendLineItem - Asset and hardgood cannot both be null");
            }

            // Example: a lone asset with quantity 4 gives IsHardGood false and QuantityOnTruck 4.
            // A hard good entry supplies its own id, name, description and quantity instead.
            var amendLineItem = new TruckLoadAmendLineItem
            {
                ProductCodeId = hasHg ? hardGoodEntry.HardGoodProductCodeId : asset.ProductCode.Id,
                ProductCodeName = hasHg ? hardGoodEntry.HardGoodProductCode.Name : asset?.ProductCode.Name,
                ProductCodeDescription = hasHg ? hardGoodEntry.HardGoodProductCode.Description : asset?.ProductCode.Description,
                QuantityOnTruck = hasHg ? hardGoodEntry.Quantity : asset?.Quantity ?? 0,
                IsHardGood = hasHg
            };

            return amendLineItem;
        }

        /// <summary>
        /// Both callers in AggregateLoadLineItems pass exactly one of the two load items. Whichever
        /// is non-null goes to ProcessLineItem along with the caller's predicate and callback.
        /// </summary>
        private void MapLoadLineItemToInventoryLineItem(
            List<TruckLoadInventoryLineItem> inventoryLineItemList,
            TruckLoadWithInventory.TruckLoadWithInventoryProductCodeItem pcLoadItem,
            TruckLoadWithInventory.TruckLoadWithInventoryHardGoodItem hgLoadItem,
            Func<TruckLoadInventoryLineItem, bool> existingItemCondition,
            Func<TruckLoadInventoryLineItem> createInventoryLineItem)
        {
            // Process product code part if present
            if (pcLoadItem != null)
            {
                ProcessLineItem(inventoryLineItemList, pcLoadItem, null, existingItemCondition, createInventoryLineItem);
            }

            // Process hard good part if present
            if (hgLoadItem != null)
            {
                ProcessLineItem(inventoryLineItemList, null, hgLoadItem, existingItemCondition, createInventoryLineItem);
            }
        }

        private void ProcessLineItem(
            List<TruckLoadInventoryLineItem> inventoryLineItemList,
            TruckLoadWithInventory.TruckLoadWithInventoryProductCodeItem pcLoadItem,
            TruckLoadWithInventory.TruckLoadWithInventoryHardGoodItem hgLoadItem,
            Func<TruckLoadInventoryLineItem, bool> existingItemCondition,
            Func<TruckLoadInventoryLineItem> createInventoryLineItem)
        {
            // Only the first row satisfying the predicate is considered, so at most one row
            // receives the quantity.
            var existingItem = inventoryLineItemList.FirstOrDefault(existingItemCondition);
            // A matching row that is itself amended is never added to; a new row is appended
            // instead. Because the predicates compare the amended flag, amended loads sharing a
            // key each get their own row.
            if (existingItem != null && !existingItem.AmendedLineItem)
            {
                // A product code item whose CrossRef or TrackNum reports HasValue, and which
                // matches an unamended row, is dropped: it is neither summed nor added.
                if (pcLoadItem != null && (pcLoadItem.CrossRef.HasValue() || pcLoadItem.TrackNum.HasValue()))
                {
                    return;
                }
                // The quantity comes from whichever load item is non-null.
                existingItem.QuantityOnTruck += pcLoadItem?.Quantity ?? hgLoadItem.Quantity;
            }
            else
            {
                // The callback runs only here, so the hard good repository lookup happens only
                // when a new row is actually needed.
                inventoryLineItemList.Add(createInventoryLineItem());
            }
        }
    }
}
