/*
 * Totals entered items by adding the quantities of assets and hard goods to the count of service
 * item entries.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class IEnteredItemExtensions
{
    public static decimal GetDisplayQuantityTotal(this IEnumerable<IEnteredItem> enteredItems)
    {
        // The array lets the three type filters read the input once.
        var itemsEntered = enteredItems.ToArray();
        var assets = itemsEntered.OfType<IEnteredAsset>().Sum(a => a.DisplayQuantity);
        var hardItems = itemsEntered.OfType<IEnteredHardGood>().Sum(hg => hg.DisplayQuantity);
        // Each service item entry adds exactly one, whatever its quantity.
        var serviceItems = itemsEntered.OfType<ServiceItemEntry>().Count();

        return assets + hardItems + serviceItems;
    }
    
    public static decimal NonSerializedItemCount(this IEnumerable<IEnteredItem> enteredItems)
    {
        // A null input gives 0, and this total uses Quantity rather than DisplayQuantity.
        var assetList = enteredItems?.ToList() ?? new List<IEnteredItem>();
        var nonSerializedItems = assetList.NotScanned().Quantity()
                                 + assetList.HardGoods().Sum(hg => hg.Quantity);
        
        return nonSerializedItems;
    }
}
