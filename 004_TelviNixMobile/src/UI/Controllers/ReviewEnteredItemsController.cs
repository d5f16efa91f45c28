/*
 * Reviews a list of entered items passed in through options, lets the user delete some, and
 * returns the remaining list when done. Deletions act on the held list object, and the adapter is
 * rebound after each one.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ReviewEnteredItemsController : BaseReviewItemsController
{
    readonly ReviewEnteredItemsOptions options;
    List<IEnteredItem> enteredItems;

    public ReviewEnteredItemsController(IReviewItemsAdapter adapter, ReviewEnteredItemsOptions options)
        : base(adapter)
    {
        this.options = options;
    }

    public static void Create(IReviewItemsAdapter adapter, ReviewEnteredItemsOptions options)
    {
        new ReviewEnteredItemsController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        // Assigned before base initialization is awaited, so enteredItems is already set while it
        // runs.
        this.enteredItems = options.AllEnteredItems;
        await base.InitializeAsync();
    }

    protected override Task UpdateItems()
    {
        Adapter.EnteredItems = enteredItems;
        return Task.CompletedTask;
    }

    protected override void Done()
    {
        Adapter.SuccessAndDismiss(enteredItems);
    }

    /// <summary>
    /// List.Remove drops the first equal item and ignores items that are not in the list. The
    /// adapter is then rebound to the same list.
    /// </summary>
    protected override Task DeleteSelectedItems(List<IEnteredItem> selectedItems)
    {
        foreach (var item in selectedItems)
        {
            enteredItems.Remove(item);
        }

        UpdateItems();
        return Task.CompletedTask;
    }
}
