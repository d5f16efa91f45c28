/*
 * Matches delivery entries to order line items: one asset at a time through a bool result with the
 * match as an out parameter, and whole lists of assets, not-scanned assets, hard goods and service
 * items. Both asset methods take matchFullWithEmpty, and the list method can also match by display
 * product code.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public interface IDeliveryLineItemMatchingService
    {
        bool TryMatchAssetToExistingLineItem(List<OrderLineItem> items, AssetEntryBase assetEntryBase, bool matchFullWithEmpty, out OrderLineItem matchingLineItem);
        void RelateAssetsToLineItems(List<OrderLineItem> items, List<AssetEntry> assets, List<NotScannedAssetEntry> nsAssets, bool useDisplayProductCodeForMatching, bool matchFullWithEmpty);
        void RelateHardGoodsToLineItems(List<OrderLineItem> items, List<HardGoodEntry> hardGoods);
        void RelateServiceItemsToLineItems(List<OrderLineItem> items, List<ServiceItemEntry> serviceItems);
    }
}
