/*
 * Base for modal screens that list entered items and let the user delete a multi-selection.
 * InitializeAsync wires the adapter callbacks, hides the context menu and loads the items through
 * the subclass's UpdateItems. Selecting items shows the context menu and clearing the selection
 * hides it. Delete asks for confirmation, has the subclass remove the items, reloads the list,
 * reports the removed quantity and records a tracking event.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseReviewItemsController : BaseModalController<IReviewItemsAdapter, BaseReviewItemsController>
{
    private readonly IEventTracker _eventTracker;
    
    protected BaseReviewItemsController(IReviewItemsAdapter adapter) : base(adapter)
    {
        _eventTracker = IoC.Resolve<IEventTracker>();
    }
    
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        
        Adapter.ItemSelected = ItemSelected;
        Adapter.ContextMenuComponent.CancelClicked = CancelEdit;
        Adapter.ContextMenuComponent.DeleteClicked = DeleteSelected;
        Adapter.Done = Done;
        Adapter.ContextMenuComponent.Hide();
        
        // Items are loaded only after all callbacks are wired and the menu is hidden.
        await UpdateItems();
    }

    protected abstract Task UpdateItems();

    /// <summary>
    /// Clears the selection and hides the menu; nothing is deleted.
    /// </summary>
    private void CancelEdit()
    {
        Adapter.DeselectAllItems();
        Adapter.ContextMenuComponent.Hide();
    }

    private void ItemSelected()
    {
        if (Adapter.SelectedItems.Any())
        {
            Adapter.ContextMenuComponent.Show();
        }
        else
        {
            Adapter.ContextMenuComponent.Hide();
        }
    }

    protected abstract void Done();
    
    private async Task DeleteSelected()
    {
        // The selection is copied into a list so it stays fixed while items are deleted and
        // reloaded; the toast count is taken from this copy.
        var selectedItems = Adapter.SelectedItems.ToList();
        
        if (!selectedItems.Any())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
            return;
        }
        
        // Declining the prompt returns without changes, leaving the selection and the menu as they
        // were.
        if(await Adapter.ConfirmAsync(
             LocalizableStrings.ConfirmItemDeleteTitle,
             LocalizableStrings.ConfirmItemDeleteMessage,
             LocalizableStrings.Remove,
             LocalizableStrings.DontRemove))
        {
            await DeleteSelectedItems(selectedItems);
            
            await UpdateItems();
            
            // The count shown is the display quantity total of the removed items, not the number
            // of rows.
            Adapter.ShowToast(
                    LocalizableStrings.RemovedXItemsNotification.FormatUsing(
                    selectedItems.GetDisplayQuantityTotal().Normalize()));
            Adapter.ContextMenuComponent.Hide();
            
            _eventTracker.TrackEvent("Remove Entered Items");
        }
    }
    
    protected abstract Task DeleteSelectedItems(List<IEnteredItem> selectedItems);
}
