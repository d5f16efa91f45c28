/*
 * Keeps the load-truck list of entered items for a review screen. The adapter is filled from this
 * list, deletions rebuild it, and finishing hands the current list back through the adapter.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class LoadTruckReviewItemsController : BaseReviewItemsController
    {
        IEnumerable<IEnteredItem> enteredItems;

        public LoadTruckReviewItemsController(IReviewItemsAdapter adapter, IEnumerable<IEnteredItem> enteredItems) : base(adapter)
        {
            this.enteredItems = enteredItems;
        }

        public static void Create(IReviewItemsAdapter adapter, IEnumerable<IEnteredItem> enteredItems) => new LoadTruckReviewItemsController(adapter, enteredItems);

        protected override void Done()
        {
            Adapter.SuccessAndDismiss(enteredItems);
        }

        protected override Task UpdateItems()
        {
            // ToList hands the adapter a snapshot. Deletions later replace enteredItems with a new
            // list instead of changing this one, so the adapter only sees them on the next
            // refresh.
            Adapter.EnteredItems = enteredItems.ToList();
            return Task.FromResult(true);
        }

        protected override Task DeleteSelectedItems(List<IEnteredItem> selectedItems)
        {
            // Except uses default equality and returns distinct items, so duplicate entries
            // collapse to one. Items that are neither IAssetEntry nor HardGoodEntry are dropped,
            // and the rebuilt list puts assets before hard goods.
            IEnumerable<IEnteredItem> remainingAssetItems = enteredItems.OfType<IAssetEntry>().Except(selectedItems.OfType<IAssetEntry>()).Cast<IEnteredItem>();
            IEnumerable<IEnteredItem> remainingHardGoodItems = enteredItems.OfType<HardGoodEntry>().Except(selectedItems.OfType<HardGoodEntry>()).Cast<IEnteredItem>();
            enteredItems = remainingAssetItems.Concat(remainingHardGoodItems).ToList();

            return Task.FromResult(true);
        }
    }
}
