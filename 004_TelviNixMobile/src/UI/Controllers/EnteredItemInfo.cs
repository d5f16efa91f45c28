using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// What an entry screen shows about the items entered: the items counted, as the options'
    /// display strategy chooses them, their total and the last asset entered.
    /// </summary>
    public class EnteredItemInfo
    {
        public bool HasEnteredAssets { get; private set; }

        public bool HasEnteredNonAssetItems { get; private set; }

        public decimal TotalQuantity { get; private set; }

        /// <summary>
        /// The last asset entered on this screen, else the last one entered before it; null when
        /// there is none.
        /// </summary>
        public ItemEntryResult LastEnteredItem { get; private set; }

        /// <summary>
        /// EnteredAssetsOnly counts the entries of this screen; AllAssets adds the items entered
        /// before; AllAssetsMatchingLastProductCode counts all of them that have the last asset's
        /// product code. Containers count unless the options leave them out.
        /// </summary>
        public static EnteredItemInfo GetDisplayInfoFor(AssetsEntryOptions options, IEnumerable<ItemEntryResult> enteredItems, IEnumerable<IEnteredItem> previouslyEnteredItems)
        {
            var newAssets = (enteredItems ?? Enumerable.Empty<ItemEntryResult>()).Where(r => r.Asset != null).ToList();
            var previousItems = (previouslyEnteredItems ?? Enumerable.Empty<IEnteredItem>()).ToList();

            var lastEnteredItem = newAssets.LastOrDefault();
            if (lastEnteredItem == null && previousItems.OfType<AssetEntry>().LastOrDefault() is AssetEntry previousAsset)
            {
                lastEnteredItem = new ItemEntryResult(previousAsset);
            }

            var allItems = previousItems.Concat(newAssets.Select(r => r.Asset)).ToList();
            List<IEnteredItem> countedItems = options?.AssetQuantityDisplayStrategy switch
            {
                AssetQuantityDisplayStrategy.EnteredAssetsOnly => newAssets.Select(r => r.Asset).Cast<IEnteredItem>().ToList(),
                AssetQuantityDisplayStrategy.AllAssetsMatchingLastProductCode => allItems
                    .Where(i => i is IAssetEntry asset && asset.ProductCode?.Id == lastEnteredItem?.Asset.ProductCode?.Id)
                    .ToList(),
                _ => allItems
            };

            return new EnteredItemInfo
            {
                HasEnteredAssets = countedItems.OfType<AssetEntry>().Any(),
                HasEnteredNonAssetItems = countedItems.Any(i => i is not AssetEntry),
                TotalQuantity = countedItems.ItemCount(options?.IncludeContainersWhenCountingAssets ?? true),
                LastEnteredItem = lastEnteredItem
            };
        }
    }
}
