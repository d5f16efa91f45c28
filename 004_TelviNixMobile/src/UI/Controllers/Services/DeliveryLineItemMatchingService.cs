/*
 * Matches scanned and not-scanned asset entries, and service item entries, to delivery order line
 * items. It fills in actual ship, return and service quantities, and appends new line items for
 * entries that no existing line claims. For each asset entry, the candidate lines are the asset
 * lines that share its product code id (raw, display-resolved or bulk), owner flag and, in most
 * paths, line number. A precedence rule then picks one candidate, so against a fixed list each
 * entry counts toward at most one line. RelateAssetsToLineItems sets the display-code switch that
 * every later match reads, including later calls to TryMatchAssetToExistingLineItem, so call order
 * changes which ids are compared.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class DeliveryLineItemMatchingService : BaseOrderLineItemMatchingService, IDeliveryLineItemMatchingService
{
    private readonly DeliveryProductCodeResolverService productCodeResolverService;
    private readonly IOrderItemOwnerFlagRepository ownerFlagRepository;
    /// <summary>
    /// Set by each RelateAssetsToLineItems call and kept afterwards. Every helper that resolves a
    /// product code id reads it, so TryMatchAssetToExistingLineItem uses the value from the last
    /// relate call, or false before any relate call.
    /// </summary>
    private bool useDisplayProductCode;

    public DeliveryLineItemMatchingService(DeliveryProductCodeResolverService productCodeResolverService
        , IOrderItemOwnerFlagRepository ownerFlagRepository) : base(ownerFlagRepository)
    {
        this.productCodeResolverService = productCodeResolverService;
        this.ownerFlagRepository = ownerFlagRepository;
    }

    /// <summary>
    /// Returns true with the existing line chosen for the entry. Otherwise returns false with a
    /// new, unattached line item built from the entry, which the caller must add if it wants it
    /// kept.
    /// </summary>
    public bool TryMatchAssetToExistingLineItem(List<OrderLineItem> items, AssetEntryBase assetEntryBase
        , bool matchFullWithEmpty, out OrderLineItem matchingLineItem)
    {
        // A line can only be returned if it is the best match among asset lines. Not-scanned
        // entries ignore matchFullWithEmpty and always use exact code, owner and line-number
        // matching.
        matchingLineItem = items.FirstOrDefault(i =>
        {
            return i.ProductCode is not null
                && ((assetEntryBase is AssetEntry assetEntry
                        && LineItemIsBestMatchForAsset(assetEntry, i, items, matchFullWithEmpty))
                    || (assetEntryBase is NotScannedAssetEntry notScannedAssetEntry
                        && LineItemIsBestMatchForAsset(notScannedAssetEntry, i, items)));
        });

        if (matchingLineItem is not null)
        {
            return true;
        }

        // A scanned entry stands for one asset, matching the Count used elsewhere, while a
        // not-scanned entry carries its own Quantity.
        int quantity = 1;
        OrderItemOwnerFlag? ownerFlag = null;

        if (assetEntryBase is AssetEntry e)
        {
            ownerFlag = GetOrderItemOwnerFlag(e.OrderItemOwnerFlagId);
        }
        else if (assetEntryBase is NotScannedAssetEntry ns)
        {
            ownerFlag = ns.OrderItemOwnerFlag;
            quantity = ns.Quantity;
        }

        // An entry flagged both ship and return gets the same quantity on both sides; for example,
        // a not-scanned entry of 3 gives ship 3 and return 3.
        matchingLineItem = new OrderLineItem
        {
            ProductCode = GetDisplayProductCodeFor(assetEntryBase),
            ActualAssetShipQuantity = assetEntryBase.IsShip ? quantity : 0,
            ActualReturnQuantity = assetEntryBase.IsReturn ? quantity : 0,
            OrderItemOwnerFlag = ownerFlag
        };

        if (assetEntryBase is AssetEntry scannedEntry)
        {
            matchingLineItem.LineNumber = scannedEntry.LineNumber;
        }
        else if (assetEntryBase is NotScannedAssetEntry notScannedEntry)
        {
            matchingLineItem.LineNumber = notScannedEntry.LineNumber;
        }

        return false;
    }

    /// <summary>
    /// Runs in two passes against the same key: service product code id plus line number. A null
    /// code id on both sides counts as equal.
    /// </summary>
    public void RelateServiceItemsToLineItems(List<OrderLineItem> items, List<ServiceItemEntry> serviceItems)
    {
        #region Relate service items to existing script line items

        items.Each(i =>
        {
            // Non-service lines keep their quantities and fields untouched.
            if (i.IsServiceItemLineItem == false)
            {
                return;
            }

            List<ServiceItemEntry> relatedServiceItems = serviceItems
                .Where(si => si.ServiceProductCode?.Id == i.ServiceProductCode?.Id && si.LineNumber == i.LineNumber).ToList();

            // This is the count of related entries. A service line with no related entries is
            // reset to 0, and its resolution code, notes and serial number become null.
            i.ActualServiceItemQuantity = relatedServiceItems.Sum(si => 1);
            i.ResolutionCode = relatedServiceItems.FirstOrDefault()?.ResolutionCode;
            i.Notes = relatedServiceItems.FirstOrDefault()?.Notes;
            i.SerialNumber = relatedServiceItems.FirstOrDefault()?.SerialNumber;
        });

        #endregion

        #region Create line item rows for service items that don't have an existing line item

        // Unlike assets, unmatched service entries are not grouped. Two entries with the same code
        // and line number give two new lines, each with quantity 1.
        List<OrderLineItem> serviceItemsWithoutLineItems = serviceItems
            .Where(si => items.None(i =>
                i.IsServiceItemLineItem && i.ServiceProductCode?.Id == si.ServiceProductCode?.Id &&
                i.LineNumber == si.LineNumber))
            .Select(si =>
            {
                return new OrderLineItem
                {
                    ServiceProductCode = si.ServiceProductCode,
                    ActualServiceItemQuantity = 1,
                    LineNumber = si.LineNumber,
                    ResolutionCode = si.ResolutionCode,
                    Notes = si.Notes,
                    SerialNumber = si.SerialNumber
                };
            }).ToList();

        items.AddRange(serviceItemsWithoutLineItems);

        #endregion
    }

    /// <summary>
    /// Fills existing asset lines first, then creates lines for unmatched scanned entries, then for
    /// unmatched not-scanned entries. The later steps read items as extended by the earlier ones.
    /// </summary>
    public void RelateAssetsToLineItems(List<OrderLineItem> items , List<AssetEntry> assets ,
        List<NotScannedAssetEntry> nsAssets , bool useDisplayProductCodeForMatching ,
        bool matchFullWithEmpty)
    {
        // Stored before any matching, because every match helper and the grouping keys below read
        // it.
        useDisplayProductCode = useDisplayProductCodeForMatching;

        items.Each(i =>
        {
            if (i.IsAssetLineItem == false)
            {
                return;
            }

            // Example: two scanned ship entries plus a not-scanned ship entry of quantity 3 give a
            // ship quantity of 2 + 3 = 5.
            List<AssetEntry> relatedAssets = assets
                .Where(a => LineItemIsBestMatchForAsset(a, i, items, matchFullWithEmpty)).ToList();

            List<NotScannedAssetEntry> relatedNsAssets = nsAssets
                .Where(ns => LineItemIsBestMatchForAsset(ns, i, items)).ToList();

            i.ActualAssetShipQuantity = relatedAssets.Count(a => a.IsShip) +
                relatedNsAssets.Where(n => n.IsShip).Sum(ns => ns.Quantity);
            
            i.ActualReturnQuantity = relatedAssets.Count(a => a.IsReturn) +
                relatedNsAssets.Where(ns => ns.IsReturn).Sum(ns => ns.Quantity);

            i.Assets.AddRange(relatedAssets);
            i.Assets.AddRange(relatedNsAssets);
        });

        // these are unmatched assets or 1:manys
        List<OrderLineItem> lineItemsWithoutLineItems = assets
            .Where(a => items.None(i =>
                i.IsAssetLineItem && LineItemIsBestMatchForAsset(a, i, items, matchFullWithEmpty)))
            .GroupBy(a => new
                { pc = GetDisplayProductCodeIdFor(a),
                    a.OrderItemOwnerFlagId, a.LineNumber, a.ProductCode?.BulkTankDisplayName })
            .Select(assetEntries => new OrderLineItem
            {
                BulkTankDisplayName = assetEntries.Key.BulkTankDisplayName,
                ProductCode = GetDisplayProductCodeFor(assetEntries.First()),
                ActualAssetShipQuantity = assetEntries.Count(e => e.IsShip),
                ActualReturnQuantity = assetEntries.Count(e => e.IsReturn),
                OrderItemOwnerFlag = GetOrderItemOwnerFlag(assetEntries.Key.OrderItemOwnerFlagId),
                LineNumber = assetEntries.First().LineNumber,
                Assets = new(assetEntries)
            }).ToList();

        // The new line is added to items before not-scanned entries are matched, so it is among
        // the candidates they are ranked against. Their quantities are added on top of the scanned
        // counts.
        foreach (OrderLineItem lineItem in lineItemsWithoutLineItems)
        {
            items.Add(lineItem);

            List<NotScannedAssetEntry> relatedNsAssets = nsAssets
                .Where(ns => LineItemIsBestMatchForAsset(ns, lineItem, items)).ToList();

            lineItem.Assets.AddRange(relatedNsAssets);
            lineItem.ActualAssetShipQuantity += relatedNsAssets.Where(ns => ns.IsShip)
                .Sum(ns => ns.Quantity);
            
            lineItem.ActualReturnQuantity += relatedNsAssets.Where(ns => ns.IsReturn)
                .Sum(ns => ns.Quantity);
        }

        // Filtered against items that already include the lines created from scanned entries, so
        // not-scanned entries claimed there are not counted again. The rest are grouped and their
        // quantities summed; for example, ship entries of 2 and 3 with the same key give one line
        // with ship quantity 5.
        List<OrderLineItem> notScannedWithoutLineItems = nsAssets
            .Where(ns => items.None(i =>
                i.IsAssetLineItem && LineItemIsBestMatchForAsset(ns, i, items)))
            .ToList()
            .GroupBy(ns => new
                { pc = GetDisplayProductCodeIdFor(ns), ns.OrderItemOwnerFlag?.Id, ns.LineNumber })
            .Select(elem =>
            {
                // Holds this group's entries only; it is not the method's nsAssets parameter.
                List<NotScannedAssetEntry> nsAssets = elem.ToList();

                return new OrderLineItem
                {
                    ProductCode = GetDisplayProductCodeFor(nsAssets.First()),
                    ActualAssetShipQuantity = nsAssets.Where(e => e.IsShip).Sum(e => e.Quantity),
                    ActualReturnQuantity = nsAssets.Where(e => e.IsReturn).Sum(e => e.Quantity),
                    OrderItemOwnerFlag = nsAssets.First().OrderItemOwnerFlag,
                    Assets = new(nsAssets),
                    LineNumber = nsAssets.First().LineNumber
                };
            }).ToList();
            items.AddRange(notScannedWithoutLineItems);
    }

    /// <summary>
    /// The candidate list depends only on the entry and allLineItems, not on lineItem. The final
    /// rule then names a single winner for the entry.
    /// </summary>
    private bool LineItemIsBestMatchForAsset(AssetEntry assetEntry, OrderLineItem lineItem, List<OrderLineItem> allLineItems,
        bool matchFullWithEmpty)
    {
        int? assetDisplayProductCodeId = GetDisplayProductCodeIdFor(assetEntry);

        // Bulk tank entries match on the bulk product code id, falling back to their own code id,
        // whatever the display-code switch says. They also write the bulk name onto their shared
        // ProductCode, which the grouping key in RelateAssetsToLineItems reads.
        if (assetEntry is BulkTankEntry bulk)
        {
            assetDisplayProductCodeId = assetEntry.BulkProductCode?.Id ?? assetEntry.ProductCode?.Id;

            if (assetEntry.ProductCode is not null)
            {
                assetEntry.ProductCode.BulkTankDisplayName = assetEntry.BulkProductCode?.Name;
            }
        }

        List<OrderLineItem> matchingLineItems;

        if (matchFullWithEmpty)
        {
            matchingLineItems = MatchFullWithEmptyProductCodes(assetEntry, lineItem, allLineItems,
                assetDisplayProductCodeId);
        }
        else
        {
            // An owner flag id of null on both sides counts as a match.
            matchingLineItems = allLineItems
                .Where(li => li.IsAssetLineItem && li.ProductCode.Id == assetDisplayProductCodeId
                                                && assetEntry.OrderItemOwnerFlagId == li.OrderItemOwnerFlag?.Id
                                                && assetEntry.LineNumber == li.LineNumber).ToList();
        }

        return LineItemIsBestMatchForAsset(assetEntry.IsShip, lineItem, matchingLineItems);
    }

    private static readonly Func<int?, OrderLineItem, bool> MatchPcToLineItemPc = (productCodeId, li) =>
        li.IsAssetLineItem && productCodeId == li.ProductCode.Id;

    private static readonly Func<int?, OrderLineItem, bool> MatchPcToLineItemEmptyPc = (productCodeId, li) =>
        li.IsAssetLineItem && productCodeId == li.ProductCode.EmptyProductCodeId;
    

    /// <summary>
    /// Chooses candidates by whether the entry's code is an empty code and whether it was picked as
    /// empty. The owner flag must match in every branch, and the line number is not compared in any
    /// branch.
    /// </summary>
    private List<OrderLineItem> MatchFullWithEmptyProductCodes(AssetEntry assetEntry, 
        OrderLineItem lineItem, List<OrderLineItem> allLineItems, int? assetDisplayProductCodeId)
    {
        if (assetEntry.ProductCode.IsEmpty)
        {
            // An empty code picked as empty, or with no pick recorded, matches lines carrying that
            // same code.
            if (assetEntry.PickedAsEmpty is null || assetEntry.PickedAsEmpty.Value == true)
            {
                return allLineItems.Where(li => MatchPcToLineItemPc(assetDisplayProductCodeId, li)
                    && assetEntry.OrderItemOwnerFlagId == li.OrderItemOwnerFlag?.Id).ToList();
            }

            // An empty code picked as not empty matches lines whose code lists it as their empty
            // counterpart. For example, entry code 11 matches a line with code 10 whose
            // EmptyProductCodeId is 11.
            return allLineItems.Where(li => MatchPcToLineItemEmptyPc(assetDisplayProductCodeId, li)
                && assetEntry.OrderItemOwnerFlagId == li.OrderItemOwnerFlag?.Id).ToList();
        }

        // A full code picked as empty matches lines carrying its empty counterpart, for example
        // code 10 with EmptyProductCodeId 11 matches lines coded 11. If there is no counterpart,
        // nothing matches. This branch ignores display resolution and the bulk override.
        if (assetEntry.PickedAsEmpty.HasValue && assetEntry.PickedAsEmpty.Value)
        {
            return allLineItems.Where(li =>
                assetEntry.ProductCode.EmptyProductCodeId is not null &&
                MatchPcToLineItemPc(assetEntry.ProductCode.EmptyProductCodeId.Value, li) &&
                assetEntry.OrderItemOwnerFlagId == li.OrderItemOwnerFlag?.Id).ToList();
        }

        return allLineItems.Where(li => MatchPcToLineItemPc(assetDisplayProductCodeId, li)
            && assetEntry.OrderItemOwnerFlagId == li.OrderItemOwnerFlag?.Id).ToList();
    }
    
    /// <summary>
    /// Not-scanned entries have no full/empty rule: the code id, the owner flag's id and the line
    /// number must all be equal.
    /// </summary>
    private bool LineItemIsBestMatchForAsset(NotScannedAssetEntry notScannedAssetEntry, OrderLineItem lineItem,
        List<OrderLineItem> allLineItems)
    {
        int? assetDisplayProductCodeId = GetDisplayProductCodeIdFor(notScannedAssetEntry);

        List<OrderLineItem> matchingLineItems = allLineItems
            .Where(li =>
                li.IsAssetLineItem && li.ProductCode.Id == assetDisplayProductCodeId
                                   && notScannedAssetEntry.OrderItemOwnerFlag?.Id == li.OrderItemOwnerFlag?.Id
                                   && li.LineNumber == notScannedAssetEntry.LineNumber).ToList();

        return LineItemIsBestMatchForAsset(notScannedAssetEntry.IsShip, lineItem, matchingLineItems);
    }

    /// <summary>
    /// Picks the best line item for an asset.
    /// This logic essentially puts in precedence the following:
    /// - If there's only 1 line item, use that
    /// - If there's a ship or return only line item ("Ship Only" or "Return Only" displays)
    /// - Fall back on any line item
    /// </summary>
    /// <param name="isShippingAsset">Whether or not the asset is being shipped, otherwise it is being returned.</param>
    /// <param name="lineItem">The line item to check this logic for.</param>
    /// <param name="matchingLineItems">Line items that match the assets product code and owner.</param>
    private static bool LineItemIsBestMatchForAsset(bool isShippingAsset, OrderLineItem lineItem,
        List<OrderLineItem> matchingLineItems)
    {
        if (matchingLineItems.None())
        {
            return false;
        }

        // A single candidate that is some other line is not returned here; the chain below then
        // names that other line, and the result is false.
        if (matchingLineItems.HasSingleItem() && matchingLineItems.Single() == lineItem)
        {
            return true;
        }

        // Only the first category that has a line decides, so an entry is never claimed by two
        // lines. For a returned entry the ship-only search finds no line and yields null.
        var bestLineItem = matchingLineItems.FirstOrDefault(li => isShippingAsset && li.IsShipOnly)
            ?? matchingLineItems.FirstOrDefault(li => !isShippingAsset && li.IsReturnOnly)
            ?? matchingLineItems.FirstOrDefault(li => li.IsShipAndReturn)
            ?? matchingLineItems.FirstOrDefault(li => li.HasNoShipsOrReturns);

        // If no category matches, for example a returned entry whose only candidates are ship-only
        // lines, the result is null and no line claims the entry, so it falls through to the
        // new-line creation steps.
        return bestLineItem == lineItem;
    }

    /// <summary>
    /// With the switch off, this is the entry's own code id, or null if it has no code; null ids
    /// then match only lines whose code id is also null.
    /// </summary>
    private int? GetDisplayProductCodeIdFor(AssetEntryBase assetEntry)
    {
        if (!useDisplayProductCode)
        {
            return assetEntry.ProductCode?.Id;
        }

        return productCodeResolverService.GetDisplayProductCodeIdFor(assetEntry);
    }

    private ProductCode GetDisplayProductCodeFor(AssetEntryBase assetEntry)
    {
        if (!useDisplayProductCode)
        {
            // With the switch off, the entry's own code is returned with no null check.
            return assetEntry.ProductCode!;
        }

        return productCodeResolverService.GetDisplayProductCodeFor(assetEntry);
    }

    private OrderItemOwnerFlag? GetOrderItemOwnerFlag(int? orderItemOwnerFlagId)
    {
        // A missing owner flag id gives a null flag without a repository lookup.
        if (orderItemOwnerFlagId is null)
        {
            return null;
        }

        return ownerFlagRepository.Get(orderItemOwnerFlagId.Value);
    }
}
