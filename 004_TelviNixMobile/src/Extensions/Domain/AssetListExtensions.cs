using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class AssetListExtensions
{
    public static IEnumerable<AssetEntry> Tagged(this IEnumerable<IEnteredItem> sourceList)
    {
        return sourceList.OfType<AssetEntry>();
    }

    public static IEnumerable<NotScannedAssetEntry> NotScanned(this IEnumerable<IEnteredItem> sourceList)
    {
        return sourceList.OfType<NotScannedAssetEntry>();
    }

    public static IEnumerable<HardGoodEntry> HardGoods(this IEnumerable<IEnteredItem> sourceList)
    {
        return sourceList.OfType<HardGoodEntry>();
    }

    /// <summary>
    /// Not-scanned entries come first, then hard goods, each in source order.
    /// </summary>
    public static IEnumerable<IEnteredItem> NonSerialized(this IEnumerable<IEnteredItem> sourceList)
    {
        return sourceList.NotScanned()
            .OfType<IEnteredItem>().Concat(sourceList.HardGoods());
    }

    public static decimal ShipCount(this IEnumerable<IEnteredItem> sourceList)
    {
        // A null list counts as zero.
        if (sourceList == null) return 0M;
        
        var shipList = sourceList.Shipped().ToList();
        var tagged = shipList.OfType<IEnteredAsset>().Sum(a => a.DisplayQuantity);
        var hardItems = shipList.OfType<IEnteredHardGood>().Sum(a => a.DisplayQuantity);
        return tagged + hardItems;
    }

    public static int ReturnCount(this IEnumerable<IEnteredAsset> sourceList)
    {
        return sourceList.ReturnedEnteredItems().Sum(a => a.DisplayQuantity);
    }

    public static int AssetItemCount(this IEnumerable<IEnteredItem> sourceList, bool includeContainers)
    {
        var assetList = sourceList.OfType<IEnteredAsset>();
        // Containers are left out by type, while the assets inside them are still counted.
        var filteredList = includeContainers ? assetList.ToList() : assetList.Where(ei => ei is not ContainerEntry).ToList();
        var count = filteredList.Sum(a => a.DisplayQuantity);
        return count;
    }

    public static decimal ItemCount(this IEnumerable<IEnteredItem> sourceList, bool includeContainers)
    {
        var filteredList = includeContainers ? sourceList.ToList() : sourceList.Where(ei => ei is not ContainerEntry).ToList();
        
        var tagged = filteredList.OfType<IEnteredAsset>().Sum(a => a.DisplayQuantity);
        var hardItems = filteredList.OfType<IEnteredHardGood>().Sum(a => a.DisplayQuantity);
        return tagged + hardItems;
    }

    public static IEnumerable<IEnteredItem> AndContainedAssets(this IEnumerable<IEnteredItem> sourceList)
    {
        var scanFlow = sourceList.ToList();
        var containerEntries = scanFlow.OfType<ContainerEntry>().ToList();
        if (containerEntries.Any())
        {
            // Retrieve all the containers, and the assets that belong to those containers that weren't scanned in directly
            var containedAssets = containerEntries.SelectMany(c => c.AssetsInContainer)
                .Where(c => scanFlow.Any(s => s.Equals(c)) == false);

            return scanFlow.Concat(containedAssets); // return concatenated list
        }

        return scanFlow;
    }

    private static bool CurrentActionExcludesContainersInCount()
    {
        // This is true only when the current action's id is 24, and false when there is no current
        // action.
        return AppData.CurrentAction?.ActionId == 24;
    }

    /// <summary>
    /// Returns an IEnumerable of IEnteredItem that represent anything being shipped, neglecting those entered items that will be returned.
    /// </summary>
    /// <param name="sourceList">The items to consider.</param>
    /// <returns>An IEnumerable containing all items being shipped.</returns>
    public static IEnumerable<IEnteredItem> Shipped(this IEnumerable<IEnteredItem> sourceList)
    {
        foreach (var item in sourceList)
        {
            // Items are checked one at a time, and a HardGoodEntry is always yielded. If it is
            // also an IDeliverable with IsShip true, it is yielded twice.
            if (item is IDeliverable { IsShip: true })
                yield return item;

            // Returned HardGoods are returned items themselves, we can't atribute those returns to specific products, so these items don't have
            // a concept of being returned.
            // If this type of items ever is shipped, we can remove this;
            if (item is HardGoodEntry) 
                yield return item;
        }
    }

    /// <summary>
    /// Returns an IEnumerable of IEnteredItem that represent anything being returned, neglecting those entered items that will be shipped.
    /// </summary>
    /// <param name="sourceList">The items to consider.</param>
    /// <returns>An IEnumerable containing all items returned.</returns>
    public static IEnumerable<T> ReturnedEnteredItems<T>(this IEnumerable<T> sourceList) where T : IEnteredItem
    {
        foreach (var item in sourceList)
        {
            if (item is IDeliverable { IsReturn: true})
                yield return item;
        }
    }
}
