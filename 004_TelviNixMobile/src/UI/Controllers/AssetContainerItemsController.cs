/*
 * Shows a container's child items in a shared review-items screen. It combines scanned assets,
 * not-scanned assets and hard goods into one list for the adapter. Scanned assets are first mapped
 * to AssetContainerItem by MapFrom. Done dismisses with a null success result, and deleting
 * selected items changes nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Extensions;
using System.Linq;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AssetContainerItemsController : BaseReviewItemsController
    {
        private readonly ContainerChildItems containerItems;

        public AssetContainerItemsController(IReviewItemsAdapter adapter, ContainerChildItems containerItems) : base(adapter)
        {
            this.containerItems = containerItems;
        }

        public static void Create(IReviewItemsAdapter adapter, ContainerChildItems containerItems)
        {
            new AssetContainerItemsController(adapter, containerItems);
        }

        /// <summary>
        /// Groups keep a fixed order, scanned assets, then not-scanned, then hard goods, and
        /// sorting happens only within each group, so a scanned "Z1" still comes before a
        /// not-scanned "A1".
        /// </summary>
        protected override Task UpdateItems()
        {
            var enteredItems = new List<IEnteredItem>();

            if (containerItems.Assets.HasItems())
            {
                enteredItems.AddRange(containerItems.Assets.Select(MapFrom).OrderBy(ast => ast.DisplayName));
            }

            if (containerItems.NotScannedAssets.HasItems())
            {
                enteredItems.AddRange(containerItems.NotScannedAssets.OrderBy(ns => ns.DisplayName));
            }
            if (containerItems.HardGoods.HasItems())
            {
                enteredItems.AddRange(containerItems.HardGoods.OrderBy(hg => hg.DisplayName));
            }

            Adapter.EnteredItems = enteredItems;

            return Task.CompletedTask;
        }

        protected override void Done()
        {
            Adapter.SuccessAndDismiss(null);
        }

        /// <summary>
        /// Selected items are not removed from containerItems, so a later refresh shows the same
        /// entries.
        /// </summary>
        protected override Task DeleteSelectedItems(List<IEnteredItem> selectedItems)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Tag is preferred as the display name when it has a value, else the serial number; for
        /// example, tag "T-7" with serial "S1" shows "T-7".
        /// </summary>
        private AssetContainerItem MapFrom(AssetSearchResult asset)
            => new AssetContainerItem
            {
                DisplayName = asset.Tag.HasValue() ? asset.Tag : asset.SerialNumber,
                Description = asset.ProductCode
            };
    }
}
