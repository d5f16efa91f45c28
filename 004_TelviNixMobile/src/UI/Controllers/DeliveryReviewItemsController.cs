using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Reviews a delivery's entered items with their ship and return totals: the selected items are
/// removed through the context menu once the user confirms, and scanning adds more. Done or back
/// hands the reviewed items back to the delivery.
/// </summary>
public class DeliveryReviewItemsController : BaseModalController<IDeliveryReviewItemsAdapter, DeliveryReviewItemsController>
{
    private readonly INavigationProvider navigationProvider;
    private DeliveryReviewItemsData data;

    public DeliveryReviewItemsController(IDeliveryReviewItemsAdapter adapter, DeliveryReviewItemsData data) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        this.data = data ?? new DeliveryReviewItemsData();
    }

    public static void Create(IDeliveryReviewItemsAdapter adapter, DeliveryReviewItemsData data)
    {
        _ = new DeliveryReviewItemsController(adapter, data);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleReviewAssets;
        Adapter.EnteredItemFormatter = EnteredItemFormatter.Default;
        Adapter.ItemSelected = ItemSelected;
        Adapter.ContextMenuComponent.CancelClicked = CancelEdit;
        Adapter.ContextMenuComponent.DeleteClicked = DeleteSelected;
        Adapter.ContextMenuComponent.Hide();
        Adapter.ScanToolBarVisible = true;
        Adapter.Scan = Scan;
        Adapter.Done = Done;
        Adapter.Cancel = Done;

        UpdateItems();
    }

    private void UpdateItems()
    {
        Adapter.EnteredItems = data.AllEnteredItems.ToList();
        Adapter.TotalShipQuantity = data.TotalShipQuantity;
        Adapter.TotalReturnQuantity = data.TotalReturnQuantity;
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

    private void CancelEdit()
    {
        Adapter.DeselectAllItems();
        Adapter.ContextMenuComponent.Hide();
    }

    private async Task DeleteSelected()
    {
        var selectedItems = Adapter.SelectedItems.ToList();
        if (selectedItems.None())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
            return;
        }

        if (!await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage, LocalizableStrings.Remove, LocalizableStrings.DontRemove))
        {
            return;
        }

        data.EnteredAssets.RemoveAll(a => selectedItems.Contains(a));
        data.EnteredContainers.RemoveAll(c => selectedItems.Contains(c));
        data.EnteredHardGoods.RemoveAll(h => selectedItems.Contains(h));
        data.EnteredServiceItems.RemoveAll(s => selectedItems.Contains(s));

        UpdateItems();
        Adapter.ShowToast(LocalizableStrings.RemovedXItemsNotification.FormatUsing(selectedItems.GetDisplayQuantityTotal().Normalize()));
        Adapter.ContextMenuComponent.Hide();
    }

    /// <summary>
    /// The scan screen gets the reviewed items and hands them back with what it added.
    /// </summary>
    private async Task Scan()
    {
        var items = await navigationProvider.ShowModalAsync<List<IEnteredItem>>(Adapter, MobileViews.DeliveryScan, null, data.AllEnteredItems.ToList(), false);
        if (items == null)
        {
            return;
        }

        data = new DeliveryReviewItemsData
        {
            EnteredAssets = items.OfType<IAssetEntry>().Where(a => a is not ContainerEntry).ToList(),
            EnteredContainers = items.OfType<ContainerEntry>().ToList(),
            EnteredHardGoods = items.OfType<HardGoodEntry>().ToList(),
            EnteredServiceItems = items.OfType<ServiceItemEntry>().ToList()
        };
        UpdateItems();
    }

    private void Done()
    {
        Adapter.SuccessAndDismiss(data);
    }
}
