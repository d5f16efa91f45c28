/*
 * Folds a completed delivery's scanned assets, not-scanned assets and hard goods into a truck's
 * load inventory list, changing that list in place. MergeCompletedDeliveryWithLoadItems first
 * indexes the list by product code id and hard-good flag. It then passes each entry to a per-kind
 * processor, which works out the product code, a match predicate and a quantity, and calls
 * UpdateTruckLoadInventoryLineItem. That method either adjusts a matching line or creates a line
 * through the factory and adds it to both the list and the index, so later entries in the same
 * delivery can match it. Product codes read from the repository are cached for the life of the
 * processor instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using IoC = TelviNix.Mobile.IoC;

namespace TelviNix.Mobile.Core.Processors
{
    /// <summary>
    /// Keeps state between calls: lineItemsByKey is rebuilt on every merge, while productCodeCache
    /// persists across merges made with the same instance.
    /// </summary>
    public class TruckLoadInventoryDeliveredLineItemProcessor 
    {
        /// <summary>
        /// Both collaborators are resolved from the IoC container when the processor is
        /// constructed, not passed in.
        /// </summary>
        private readonly ProductCodeRepository productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        private readonly TruckLoadInventoryLineItemFactory lineItemFactory = IoC.Resolve<TruckLoadInventoryLineItemFactory>();
        /// <summary>
        /// Keyed by product code id. A null repository result is stored too, so an id the
        /// repository does not return is not queried again.
        /// </summary>
        private readonly Dictionary<int, ProductCode> productCodeCache = new Dictionary<int, ProductCode>();
        /// <summary>
        /// Buckets of line items keyed by (product code id, is hard good). It stays null until
        /// BuildProductCodeIndex runs, so UpdateTruckLoadInventoryLineItem is only valid once a
        /// merge has started.
        /// </summary>
        private Dictionary<(int, bool), List<TruckLoadInventoryLineItem>> lineItemsByKey;

        /// <summary>
        /// Reads through the per-instance cache and uses the AllProductCodes search type, so the
        /// repository is hit at most once per id.
        /// </summary>
        private ProductCode GetProductCode(int productCodeId)
        {
            if (productCodeCache.TryGetValue(productCodeId, out var cached))
                return cached;

            var productCode = productCodeRepository.GetByIdForSearchType(productCodeId, TelviNix.Mobile.UI.Controllers.Search.ProductSearchTypes.AllProductCodes);
            productCodeCache[productCodeId] = productCode;
            return productCode;
        }

        /// <summary>
        /// A single helper builds the key for both inserts and lookups, so the two always agree on
        /// the tuple's order.
        /// </summary>
        private static (int productCodeId, bool isHardGood) IndexKey(int productCodeId, bool isHardGood) => (productCodeId, isHardGood);

        private void BuildProductCodeIndex(List<TruckLoadInventoryLineItem> inventoryLineItemList)
        {
            // Replacing the dictionary drops items indexed by a previous merge, so they cannot
            // match entries of this delivery.
            lineItemsByKey = new Dictionary<(int, bool), List<TruckLoadInventoryLineItem>>();
            foreach (var item in inventoryLineItemList)
                AddToProductCodeIndex(item);
        }

        private void AddToProductCodeIndex(TruckLoadInventoryLineItem lineItem)
        {
            var key = IndexKey(lineItem.ProductCodeId, lineItem.IsHardGood);
            // Lines that share an id and flag go into one bucket in list order, which decides
            // which one FirstOrDefault picks later.
            if (!lineItemsByKey.TryGetValue(key, out var list))
            {
                list = new List<TruckLoadInventoryLineItem>();
                lineItemsByKey[key] = list;
            }
            list.Add(lineItem);
        }

        /// <summary>
        /// Returns the same list instance it was given, with new lines appended. Processing order
        /// is assets, then not-scanned assets, then hard goods, and every change is stamped with
        /// the delivery's Effective time. A null or empty collection is skipped.
        /// </summary>
        public List<TruckLoadInventoryLineItem> MergeCompletedDeliveryWithLoadItems(
            IDeliverySummary completedDelivery,
            List<TruckLoadInventoryLineItem> inventoryLineItemList)
        {
            BuildProductCodeIndex(inventoryLineItemList);

            if (completedDelivery.Assets != null && completedDelivery.Assets.Any())
            {
                foreach (var assetEntry in completedDelivery.Assets)
                {
                    ProcessAssetLineItem(assetEntry, inventoryLineItemList, completedDelivery.Effective);
                }
            }

            if (completedDelivery.NotScannedAssets != null && completedDelivery.NotScannedAssets.Any())
            {
                foreach (var notScannedAssetEntry in completedDelivery.NotScannedAssets)
                {
                    ProcessNotScannedAssetLineItem(notScannedAssetEntry, inventoryLineItemList, completedDelivery.Effective);
                }
            }

            if (completedDelivery.HardGoods != null && completedDelivery.HardGoods.Any())
            {
                foreach (var hardGoodEntry in completedDelivery.HardGoods)
                {
                    ProcessHardGoodLineItem(hardGoodEntry, inventoryLineItemList, completedDelivery.Effective);
                }
            }

            return inventoryLineItemList;
        }

        /// <summary>
        /// A scanned asset always counts as one unit. If it is a return that is not a full return,
        /// and its product code has an empty counterpart, it is booked under the empty code. For
        /// example, product 10 with EmptyProductCodeId 11, returned empty, updates lines for 11.
        /// </summary>
        private void ProcessAssetLineItem(AssetEntry assetEntry,
            List<TruckLoadInventoryLineItem> inventoryLineItemList,
            DateTime loadedAt)
        {
            var productCode = assetEntry.ProductCode;
            var isFullReturn = assetEntry.IsFullReturn;
            var lotNumber = assetEntry.LotNumber;

            var isEmpty = assetEntry.IsReturn && !assetEntry.IsFullReturn && assetEntry.ProductCode.EmptyProductCodeId != null;
            var productCodeId = isEmpty ? productCode.EmptyProductCodeId : productCode.Id;
            // Only reachable when the chosen id is null, which happens when the asset is not
            // booked as empty and its product code Id is null.
            if (productCodeId == null)
                return;

            // The entry's code is replaced by the cached lookup of the resolved id, while the
            // entry's original code is still passed on as fullProductCode.
            productCode = GetProductCode(productCodeId.Value);
            if (productCode == null)
                return;

            // Matches a scanned, non-hard-good line with the resolved product id, the same lot and
            // the same tag or serial number. A null lot and an empty lot compare as equal here.
            bool IsAssetPredicate(TruckLoadInventoryLineItem lineItem) =>
                !lineItem.IsNotScanned
                && !lineItem.IsHardGood
                && TagOrSerialNumberMatches(assetEntry, lineItem)
                && lineItem.ProductCodeId == productCode.Id
                && (lineItem.LotNumber.ValueOr(string.Empty) == lotNumber.ValueOr(string.Empty));

            // Tag and serial number only reach a line that is created by this call; an existing
            // line keeps its own values.
            UpdateTruckLoadInventoryLineItem(
                productCode,
                null,
                lotNumber,
                assetEntry.IsShip,
                1.0M,
                false,
                false,
                isFullReturn,
                isEmpty,
                loadedAt,
                IsAssetPredicate,
                inventoryLineItemList,
                fullProductCode: assetEntry.ProductCode, trackNum: assetEntry.Tag.Value, crossRef: assetEntry.SerialNumber);
        }

        /// <summary>
        /// Either identifier may match. Each side is compared only when the line's own value passes
        /// HasValue, so a line with neither value never matches.
        /// </summary>
        private static bool TagOrSerialNumberMatches(AssetEntry assetEntry, TruckLoadInventoryLineItem lineItem)
        {
            return (lineItem.TrackNum.HasValue() && assetEntry.Tag.Value == lineItem.TrackNum) || 
                (lineItem.CrossRef.HasValue() && assetEntry.SerialNumber == lineItem.CrossRef);
        }

        /// <summary>
        /// Resolves the product code the same way as scanned assets. Shipments match by lot, using
        /// each entry of LotNumberWithQuantity when it has items and otherwise the entry's single
        /// lot and quantity. Returns match any not-scanned line of the product regardless of lot
        /// and are recorded without a lot number.
        /// </summary>
        private void ProcessNotScannedAssetLineItem(NotScannedAssetEntry notScannedAssetEntry,
            List<TruckLoadInventoryLineItem> inventoryLineItemList,
            DateTime loadedAt)
        {
            var productCode = notScannedAssetEntry.ProductCode;
            var isFullReturn = notScannedAssetEntry.IsFullReturn;

            var isEmpty = notScannedAssetEntry.IsReturn && !notScannedAssetEntry.IsFullReturn && notScannedAssetEntry.ProductCode.EmptyProductCodeId != null;
            var productCodeId = isEmpty ? productCode.EmptyProductCodeId : productCode.Id;
            if (productCodeId == null)
                return;

            productCode = GetProductCode(productCodeId.Value);
            if (productCode == null)
                return;

            if (notScannedAssetEntry.IsShip)
            {
                if ((notScannedAssetEntry.LotNumberWithQuantity is { Count: > 0 }))
                {
                    // Each lot is adjusted on its own: lots A with 2 and B with 3 give two
                    // updates, of 2 and 3.
                    foreach (var wnq in notScannedAssetEntry.LotNumberWithQuantity)
                    {
                        // The lot comparison here is plain string equality, so a null lot does not
                        // match an empty one, unlike the scanned-asset predicate.
                        bool IsNotScannedAssetPredicate(TruckLoadInventoryLineItem lineItem) =>
                            lineItem.IsNotScanned
                            && !lineItem.IsHardGood
                            && lineItem.ProductCodeId == productCode.Id
                            && lineItem.LotNumber == wnq.LotNumber;

                        UpdateTruckLoadInventoryLineItem(
                            productCode, 
                            null, 
                            wnq.LotNumber,
                            notScannedAssetEntry.IsShip,
                            wnq.Quantity, 
                            true, 
                            false, 
                            isFullReturn, 
                            isEmpty,
                            loadedAt,
                            IsNotScannedAssetPredicate,
                            inventoryLineItemList,
                            notScannedAssetEntry.ProductCode);
                    }
                }
                else
                {
                    bool IsNotScannedAssetPredicate(TruckLoadInventoryLineItem lineItem) =>
                        lineItem.IsNotScanned
                        && !lineItem.IsHardGood
                        && lineItem.ProductCodeId == productCode.Id
                        && lineItem.LotNumber == notScannedAssetEntry.LotNumber;

                    UpdateTruckLoadInventoryLineItem(
                        productCode, 
                        null, 
                        notScannedAssetEntry.LotNumber, 
                        notScannedAssetEntry.IsShip,
                        notScannedAssetEntry.Quantity, 
                        true, 
                        false, 
                        isFullReturn, 
                        isEmpty,
                        loadedAt,
                        IsNotScannedAssetPredicate,
                        inventoryLineItemList,
                        notScannedAssetEntry.ProductCode);
                }
            }
            else
            {
                // Returns ignore the lot, so they add to the first not-scanned line of this
                // product whose direction flag fits.
                bool IsNotScannedAssetPredicate(TruckLoadInventoryLineItem lineItem) =>
                    lineItem.IsNotScanned
                    && !lineItem.IsHardGood
                    && lineItem.ProductCodeId == productCode.Id;

                UpdateTruckLoadInventoryLineItem(
                    productCode,
                    null,
                    null,
                    notScannedAssetEntry.IsShip,
                    notScannedAssetEntry.Quantity,
                    true, 
                    false, 
                    isFullReturn, 
                    isEmpty,
                    loadedAt,
                    IsNotScannedAssetPredicate,
                    inventoryLineItemList,
                    notScannedAssetEntry.ProductCode);
            }
        }

        /// <summary>
        /// Hard goods always pass isShip true, so their quantity is taken off the truck. They use
        /// the entry's HardGoodProductCode directly, without the cache. Lots with a quantity of
        /// zero or less are skipped, and an entry without lots is applied only when HasQuantity is
        /// set.
        /// </summary>
        private void ProcessHardGoodLineItem(HardGoodEntry hardGoodEntry,
            List<TruckLoadInventoryLineItem> inventoryLineItemList, DateTime loadedAt)
        {
            if ((hardGoodEntry.LotNumberWithQuantity is {Count: > 0}))
            {
                foreach (var wnq in hardGoodEntry.LotNumberWithQuantity)
                {
                    var hardGoodProductCode = hardGoodEntry.HardGoodProductCode;

                    bool IsHardGoodPredicate(TruckLoadInventoryLineItem lineItem) =>
                        !lineItem.IsNotScanned
                        && lineItem.IsHardGood
                        && lineItem.ProductCodeId == hardGoodEntry.HardGoodProductCode.Id
                        && lineItem.LotNumber == wnq.LotNumber;

                    if (wnq.Quantity > 0)
                    {
                        UpdateTruckLoadInventoryLineItem(
                            null, 
                            hardGoodProductCode, 
                            wnq.LotNumber, 
                            true, 
                            wnq.Quantity, 
                            false, 
                            true, 
                            false, 
                            false,
                            loadedAt,
                            IsHardGoodPredicate,
                            inventoryLineItemList,
                            null);
                    }
                }
            }
            else
            {
                var hardGoodProductCode = hardGoodEntry.HardGoodProductCode;

                bool IsHardGoodPredicate(TruckLoadInventoryLineItem lineItem) =>
                    !lineItem.IsNotScanned
                    && lineItem.IsHardGood
                    && lineItem.ProductCodeId == hardGoodEntry.HardGoodProductCode.Id
                    && lineItem.LotNumber == hardGoodEntry.LotNumber;

                if (hardGoodEntry.HasQuantity)
                {
                    UpdateTruckLoadInventoryLineItem(
                        null, 
                        hardGoodProductCode, 
                        hardGoodEntry.LotNumber, 
                        true, 
                        hardGoodEntry.Quantity, 
                        false, 
                        true, 
                        false, 
                        false,
                        loadedAt,
                        IsHardGoodPredicate,
                        inventoryLineItemList,
                        null);
                }
            }
        }

        /// <summary>
        /// Looks in the (id, hard-good) bucket for the first line that meets the caller's
        /// predicate, is not an amended line, and whose IsReturnFromDelivery differs from isShip.
        /// Ship entries therefore match non-return lines, and return entries match return lines.
        /// </summary>
        private void UpdateTruckLoadInventoryLineItem(
            ProductCode productCode,
            HardGoodProductCode hardGoodProductCode,
            string lotNumber,
            bool isShip,
            decimal quantity,
            bool isNotScanned,
            bool isHardGood,
            bool isFullReturn,
            bool isEmpty,
            DateTime loadedAt,
            Func<TruckLoadInventoryLineItem, bool> predicate,
            List<TruckLoadInventoryLineItem> inventoryLineItemList,
            ProductCode fullProductCode,
            string trackNum = null,
            string crossRef = null)
        {
            // For hard goods hardGoodProductCode must be non-null, and otherwise productCode must
            // be non-null; the other one may be null.
            var productCodeId = isHardGood ? hardGoodProductCode.Id : productCode.Id;

            TruckLoadInventoryLineItem existingInventoryLineItem;
            if (lineItemsByKey.TryGetValue(IndexKey(productCodeId, isHardGood), out var bucket))
            {
                existingInventoryLineItem = bucket
                    .Where(predicate)
                    .FirstOrDefault(li => !li.AmendedLineItem && li.IsReturnFromDelivery != isShip);
            }
            else
            {
                existingInventoryLineItem = null;
            }

            // Shipments lower the truck quantity: shipping 3 becomes -3, and returning 2 stays +2.
            quantity = isShip ? -1 * quantity : quantity;

            if (existingInventoryLineItem == null)
            {
                var productCodeName = isHardGood ? hardGoodProductCode.Name : productCode.Name;
                var productCodeDescription = isHardGood ? hardGoodProductCode.Description : productCode.Description;

                // A new line starts at the signed quantity, for example -3 for a shipment with no
                // matching line.
                existingInventoryLineItem = lineItemFactory.Create(isHardGood, productCode, hardGoodProductCode, productCodeId, productCodeName, productCodeDescription, quantity, lotNumber, isNotScanned, crossRef, trackNum, isEmpty, loadedAt, isFullReturn, isShip, fullProductCode);

                inventoryLineItemList.Add(existingInventoryLineItem);
                // The new line is indexed at once, so a later entry in the same merge updates it
                // instead of adding a duplicate.
                AddToProductCodeIndex(existingInventoryLineItem);
                return;
            }

            // An existing line accumulates the signed quantity: 10 on the truck and a shipment of
            // 3 gives 7. Only QuantityOnTruck and LoadedAt change; values the factory derived when
            // the line was created stay as they were.
            existingInventoryLineItem.QuantityOnTruck += quantity;
            existingInventoryLineItem.LoadedAt = loadedAt;
        }
    }
}
