/*
 * Keeps a running list of what is on a truck, one line item per product, lot and tracking
 * identity, and updates it from two sources. SetupLineItems seeds the list from truck load records
 * and sums quantities across loads. ProcessCompletedDelivery then applies a finished delivery:
 * shipped entries subtract, returned entries add, and lines that reach zero or below are dropped.
 * A shipment against a line that is not already in the list is ignored, so shipments only lower
 * stock that an earlier setup or return put there. The list is exposed by reference through
 * InventoryLineItemList.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Services
{
    public class TruckLoadInventoryLineItemProcessor
    {
        private readonly ProductCodeRepository productCodeRepository;
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        /// <summary>
        /// The one list that every setup and delivery update lands in. It is created empty and
        /// never replaced.
        /// </summary>
        private readonly List<TruckLoadInventoryLineItem> inventoryLineItemList;

        public List<TruckLoadInventoryLineItem> InventoryLineItemList => inventoryLineItemList;

        public TruckLoadInventoryLineItemProcessor()
        {
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
            inventoryLineItemList = [];
        }

        /// <summary>
        /// Applies scanned assets first, then not-scanned assets, then hard goods. Any of the three
        /// collections may be null, and it is then skipped.
        /// </summary>
        public void ProcessCompletedDelivery(IDeliverySummary completedDelivery)
        {
            if (completedDelivery.Assets != null)
            {
                foreach (var assetEntry in completedDelivery.Assets)
                {
                    ProcessAssetLineItem(assetEntry);
                }
            }

            if (completedDelivery.NotScannedAssets != null)
            {
                foreach (var notScannedAssetEntry in completedDelivery.NotScannedAssets)
                {
                    ProcessNotScannedAssetLineItem(notScannedAssetEntry);
                }
            }

            if (completedDelivery.HardGoods != null)
            {
                foreach (var hardGoodEntry in completedDelivery.HardGoods)
                {
                    ProcessHardGoodLineItem(hardGoodEntry);
                }
            }
        }

        private void ProcessAssetLineItem(AssetEntry assetEntry)
        {
            var productCode = assetEntry.ProductCode;
            var isFullReturn = assetEntry.IsFullReturn;
            var lotNumber = assetEntry.LotNumber;
            // A non-full return of a product that has an empty counterpart is booked under that
            // empty product code. For example, returning product 10 whose EmptyProductCodeId is
            // 11, with IsFullReturn false, counts against 11 and sets IsEmpty. A full return or a
            // shipment stays on 10.
            var isEmpty = assetEntry.IsReturn && !assetEntry.IsFullReturn && assetEntry.ProductCode.EmptyProductCodeId.HasValue;
            int? productCodeId = isEmpty ? productCode.EmptyProductCodeId : productCode.Id;

            // If there is no usable id, or the lookup below finds nothing, the entry leaves the
            // list unchanged.
            if(!productCodeId.HasValue)
            {
                return;
            }

            productCode = productCodeRepository.GetByIdForSearchType(productCodeId.Value, ProductSearchTypes.AllProductCodes);
            if(productCode == null)
            {
                return;
            }
            // Matches a scanned, non-hard-good line for the same product whose tag or serial
            // matches this asset. Lot numbers on both sides are compared through ValueOr with an
            // empty-string fallback.
            bool LineItemPredicate(TruckLoadInventoryLineItem lineItem) =>
                !lineItem.IsNotScanned && !lineItem.IsHardGood && TagOrSerialNumberMatches(assetEntry, lineItem) && lineItem.ProductCodeId == productCode.Id && lineItem.LotNumber.ValueOr(string.Empty) == lotNumber.ValueOr(string.Empty);

            // Each scanned asset counts as exactly one unit, with its tag passed as the tracking
            // number and its serial number as the cross reference.
            UpdateTruckLoadInventoryLineItem(
                productCode.Id,
                productCode.Name,
                productCode.Description,
                lotNumber,
                assetEntry.IsShip,
                decimal.One,
                false,
                false,
                isFullReturn,
                isEmpty,
                LineItemPredicate,
                assetEntry.Tag.Value,
                assetEntry.SerialNumber
            );
        }

        /// <summary>
        /// A side is compared only when the line item has that value, so a line with neither a
        /// TrackNum nor a CrossRef never matches any asset.
        /// </summary>
        private static bool TagOrSerialNumberMatches(AssetEntry assetEntry, TruckLoadInventoryLineItem lineItem)
        {
            return (lineItem.TrackNum.HasValue() && assetEntry.Tag.Value == lineItem.TrackNum) ||
                (lineItem.CrossRef.HasValue() && assetEntry.SerialNumber == lineItem.CrossRef);
        }

        private void ProcessNotScannedAssetLineItem(NotScannedAssetEntry notScannedAssetEntry)
        {
            var productCode = notScannedAssetEntry.ProductCode;
            var isFullReturn = notScannedAssetEntry.IsFullReturn;
            var isEmpty = notScannedAssetEntry.IsReturn && !notScannedAssetEntry.IsFullReturn && notScannedAssetEntry.ProductCode.EmptyProductCodeId.HasValue;
            int? productCodeId = isEmpty ? productCode.EmptyProductCodeId : productCode.Id;

            if(!productCodeId.HasValue)
            {
                return;
            }

            productCode = productCodeRepository.GetByIdForSearchType(productCodeId.Value, ProductSearchTypes.AllProductCodes);
            if(productCode == null)
            {
                return;
            }

            // With per-lot quantities, each lot is applied on its own and matched by exact string
            // equality, so a null lot matches only a null lot and not an empty one.
            if (notScannedAssetEntry.LotNumberWithQuantity != null && notScannedAssetEntry.LotNumberWithQuantity.Count > 0)
            {
                foreach (var lotNumberWithDecimalQuantity in notScannedAssetEntry.LotNumberWithQuantity)
                {
                    bool LineItemPredicate(TruckLoadInventoryLineItem lineItem) =>
                        lineItem.IsNotScanned && !lineItem.IsHardGood && lineItem.ProductCodeId == productCode.Id &&
                        lineItem.LotNumber == lotNumberWithDecimalQuantity.LotNumber;

                    UpdateTruckLoadInventoryLineItem(
                        productCode.Id,
                        productCode.Name,
                        productCode.Description,
                        lotNumberWithDecimalQuantity.LotNumber,
                        notScannedAssetEntry.IsShip,
                        lotNumberWithDecimalQuantity.Quantity,
                        true,
                        false,
                        isFullReturn,
                        isEmpty,
                        LineItemPredicate
                    );
                }
            }
            else
            {
                // Without lots, only the first not-scanned line for this product is a candidate,
                // whatever its lot. Comparing by reference against that one item means
                // SingleOrDefault in the update never sees more than one match.
                bool LineItemPredicate(TruckLoadInventoryLineItem lineItem) =>
                    ReferenceEquals(lineItem, inventoryLineItemList.FirstOrDefault(l => l.IsNotScanned && !l.IsHardGood && l.ProductCodeId == productCode.Id));

                UpdateTruckLoadInventoryLineItem(
                    productCode.Id,
                    productCode.Name,
                    productCode.Description,
                    notScannedAssetEntry.LotNumber,
                    notScannedAssetEntry.IsShip,
                    notScannedAssetEntry.Quantity,
                    true,
                    false,
                    isFullReturn,
                    isEmpty,
                    LineItemPredicate
                );
            }
        }

        private void ProcessHardGoodLineItem(HardGoodEntry hardGoodEntry)
        {
            if (hardGoodEntry.LotNumberWithQuantity != null && hardGoodEntry.LotNumberWithQuantity.Count > 0)
            {
                foreach (var lotNumberWithDecimalQuantity in hardGoodEntry.LotNumberWithQuantity)
                {
                    var productCode = hardGoodEntry.HardGoodProductCode;

                    bool LineItemPredicate(TruckLoadInventoryLineItem lineItem) =>
                        !lineItem.IsNotScanned && lineItem.IsHardGood && lineItem.ProductCodeId == hardGoodEntry.HardGoodProductCode.Id &&
                        lineItem.LotNumber == lotNumberWithDecimalQuantity.LotNumber;

                    if (lotNumberWithDecimalQuantity.Quantity > decimal.Zero)
                    {
                        // Hard goods are always passed as shipments, so they only reduce existing
                        // lines. With no matching line the update returns and nothing is added.
                        // Lots with zero or negative quantity are skipped before this call.
                        UpdateTruckLoadInventoryLineItem(
                            productCode.Id,
                            productCode.Name,
                            productCode.Description,
                            lotNumberWithDecimalQuantity.LotNumber,
                            true,
                            lotNumberWithDecimalQuantity.Quantity,
                            false,
                            true,
                            false,
                            false,
                            LineItemPredicate
                        );
                    }
                }
            }
            else
            {
                var productCode = hardGoodEntry.HardGoodProductCode;

                // As with not-scanned assets, only the first hard-good line for the product can
                // match, whatever its lot.
                bool LineItemPredicate(TruckLoadInventoryLineItem lineItem) =>
                    ReferenceEquals(lineItem, inventoryLineItemList.FirstOrDefault(l => !l.IsNotScanned && l.IsHardGood && l.ProductCodeId == hardGoodEntry.HardGoodProductCode.Id));

                // An entry without a quantity is ignored. The empty lot passed below would only be
                // used for a new line, which a shipment never creates.
                if (hardGoodEntry.HasQuantity)
                {
                    UpdateTruckLoadInventoryLineItem(
                        productCode.Id,
                        productCode.Name,
                        productCode.Description,
                        string.Empty,
                        true,
                        hardGoodEntry.Quantity,
                        false,
                        true,
                        false,
                        false,
                        LineItemPredicate
                    );
                }
            }
        }

        public void SetupLineItems(List<TruckLoadInventoryItem> loads)
        {
            // Each load item with a nonzero quantity is folded into the list, and negative
            // quantities pass that filter and are added as well. Loads are handled in list order.
            foreach(var load in loads)
            {
                if (load.ProductCodeLineItems != null && load.ProductCodeLineItems.Count > 0)
                {
                    foreach (var loadItem in load.ProductCodeLineItems.Where(l => l.Quantity != 0))
                    {
                        // Product-code lines match by exact equality on the product id (against
                        // the load's ProductCode.TId), lot, cross reference, tracking number and
                        // full-return flag, and only among non-hard-good lines.
                        bool InventoryLineItemPredicate(TruckLoadInventoryLineItem inventoryItem) =>
                            inventoryItem.ProductCodeId == loadItem.ProductCode.TId &&
                            inventoryItem.LotNumber == loadItem.LotNumber &&
                            inventoryItem.CrossRef == loadItem.CrossRef &&
                            inventoryItem.TrackNum == loadItem.TrackNum &&
                            inventoryItem.IsFullReturn == loadItem.IsFullReturn &&
                            !inventoryItem.IsHardGood;

                        // Called only when no line matches. It fetches the product code by the
                        // load's TId and copies its IsEmpty flag onto the new line.
                        TruckLoadInventoryLineItem CreateInventoryLineItem()
                        {
                            var productCode = productCodeRepository.Get(loadItem.ProductCode.TId);
                            return new TruckLoadInventoryLineItem
                            {
                                ProductCodeId = productCode.Id,
                                ProductCodeName = productCode.Name,
                                ProductCodeDescription = productCode.Description,
                                LotNumber = loadItem.LotNumber,
                                QuantityOnTruck = loadItem.Quantity,
                                CrossRef = loadItem.CrossRef,
                                TrackNum = loadItem.TrackNum,
                                IsFullReturn = loadItem.IsFullReturn,
                                IsEmpty = productCode.IsEmpty,
                            };
                        }

                        MapLoadLineItemToInventoryLineItem(inventoryLineItemList, loadItem, null, InventoryLineItemPredicate, CreateInventoryLineItem);
                    }
                }

                if (load.HardGoodItems != null && load.HardGoodItems.Count > 0)
                {
                    foreach (var loadItem in load.HardGoodItems.Where(l => l.Quantity != decimal.Zero))
                    {
                        // Hard-good lines match on product id and lot only.
                        bool InventoryLineItemPredicate(TruckLoadInventoryLineItem inventoryItem) =>
                            inventoryItem.ProductCodeId == loadItem.ProductCode.TId &&
                            inventoryItem.LotNumber == loadItem.LotNumber &&
                            inventoryItem.IsHardGood;

                        TruckLoadInventoryLineItem CreateInventoryLineItem()
                        {
                            var productCode = hardGoodProductCodeRepository.Get(loadItem.ProductCode.TId);
                            return new TruckLoadInventoryLineItem
                            {
                                IsHardGood = true,
                                ProductCodeId = productCode.Id,
                                ProductCodeName = productCode.Name,
                                ProductCodeDescription = productCode.Description,
                                LotNumber = loadItem.LotNumber,
                                QuantityOnTruck = loadItem.Quantity,
                            };
                        }

                        MapLoadLineItemToInventoryLineItem(inventoryLineItemList, null, loadItem, InventoryLineItemPredicate, CreateInventoryLineItem);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the one line the predicate selects, then either adds a new line or adjusts that
        /// one. SingleOrDefault throws if more than one line matches, so each caller's predicate
        /// must single out at most one line.
        /// </summary>
        private void UpdateTruckLoadInventoryLineItem(int productCodeId, string productCodeName, string productCodeDescription, string lotNumber, bool isShip, decimal quantity, bool isNotScanned, bool isHardGood, bool isFullReturn, bool isEmpty, Func<TruckLoadInventoryLineItem, bool> predicate, string trackNum = null, string crossRef = null)
        {
            var existingTruckLoadInventoryLineItem = inventoryLineItemList.SingleOrDefault(predicate);

            if (existingTruckLoadInventoryLineItem is null)
            {
                if (isShip) //Can't have a negative item
                    return;

                var addTruckLoadInventoryLineItem = new TruckLoadInventoryLineItem
                {
                    IsHardGood = isHardGood,
                    ProductCodeId = productCodeId,
                    ProductCodeName = productCodeName,
                    ProductCodeDescription = productCodeDescription,
                    QuantityOnTruck = quantity,
                    LotNumber = lotNumber,
                    CrossRef = isNotScanned || isHardGood ? null : crossRef,
                    TrackNum = isNotScanned || isHardGood ? null : trackNum,
                    IsEmpty = isEmpty,
                    IsFullReturn = isFullReturn,
                };
                
                inventoryLineItemList.Add(addTruckLoadInventoryLineItem);
            }
            else
            {
                // Shipments subtract and returns add. For example, a line with 2 on the truck that
                // gets a shipment of 3 drops to -1 and is removed, while a return of 3 would raise
                // it to 5.
                existingTruckLoadInventoryLineItem.QuantityOnTruck += isShip ? decimal.MinusOne * quantity : quantity;
                if (existingTruckLoadInventoryLineItem.QuantityOnTruck <= decimal.Zero)
                {
                    inventoryLineItemList.Remove(existingTruckLoadInventoryLineItem);
                }
            }
        }

        /// <summary>
        /// Forwards to ProcessLineItem for whichever of the two load items is non-null. Each caller
        /// in SetupLineItems passes exactly one of them.
        /// </summary>
        private void MapLoadLineItemToInventoryLineItem(List<TruckLoadInventoryLineItem> inventoryLineItemList, TruckLoadInventoryItem.TruckLoadInventoryProductCodeItem pcLoadItem, TruckLoadInventoryItem.TruckLoadInventoryHardGoodItem hgLoadItem, Func<TruckLoadInventoryLineItem, bool> existingItemCondition, Func<TruckLoadInventoryLineItem> createInventoryLineItem)
        {
            //Product Code
            if (pcLoadItem is not null)
            {
                ProcessLineItem(inventoryLineItemList, pcLoadItem, null, existingItemCondition, createInventoryLineItem);
            }

            //Hard Goods
            if (hgLoadItem is not null)
            {
                ProcessLineItem(inventoryLineItemList, null, hgLoadItem, existingItemCondition, createInventoryLineItem);
            }            
        }

        private void ProcessLineItem(List<TruckLoadInventoryLineItem> inventoryLineItemList, TruckLoadInventoryItem.TruckLoadInventoryProductCodeItem pcLoadItem, TruckLoadInventoryItem.TruckLoadInventoryHardGoodItem hgLoadItem, Func<TruckLoadInventoryLineItem, bool> existingItemCondition, Func<TruckLoadInventoryLineItem> createInventoryLineItem)
        {
            // Uses FirstOrDefault, so duplicate matches do not throw here, and the first match
            // gets the quantity.
            var existingInventoryLineItem = inventoryLineItemList.FirstOrDefault(existingItemCondition);

            if (existingInventoryLineItem is not null)
            {
                // A product-code load item with a cross reference or tracking number is counted
                // only from the first load that introduces it, and later matches leave the
                // quantity unchanged. Untracked items accumulate: two loads of 3 units of the same
                // product and lot give 6.
                if (pcLoadItem is not null && (pcLoadItem.CrossRef.HasValue() || pcLoadItem.TrackNum.HasValue()))
                    return;

                existingInventoryLineItem.QuantityOnTruck += pcLoadItem is not null ? pcLoadItem.Quantity : hgLoadItem.Quantity;
            }
            else
            {
                // With no match, the caller's factory builds the new line, including its
                // repository lookup.
                inventoryLineItemList.Add(createInventoryLineItem());
            }
        }
    }
}
