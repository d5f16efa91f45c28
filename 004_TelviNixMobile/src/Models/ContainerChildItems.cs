/*
 * Child items of a container, grouped by kind.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class ContainerChildItems
    {
        public List<AssetSearchResult> Assets { get; set; }
        public List<HardGoodEntry> HardGoods { get; set; }
        public List<NotScannedAssetEntry> NotScannedAssets { get; set; }

        /// <summary>
        /// Each asset counts as one, and not-scanned and hard good quantities are added; a null
        /// list counts 0. Example: 2 assets, not-scanned quantity 3 and hard goods 1 give 6.
        /// </summary>
        public decimal ItemCount => ((Assets?.Count ?? 0) + (NotScannedAssets?.Sum(ns => ns.Quantity) ?? 0)) +
                                    (HardGoods?.Sum(hg => hg.Quantity) ?? 0);
    }
}
