using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The details of an order being created: where it goes (the customer of a delivery order, the
/// branch location of a branch transfer order, chosen from one search of both or scanned), the
/// truck, priority, planned and requested dates, purchase order number, notes and, for orders a
/// customer places, the e-mail to notify.
/// </summary>
public class CreateOrderDetailsController : BaseActionController<ICreateOrderDetailsAdapter, CreateOrderAction, CreateOrderDetailsController>
{
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private SearchableRowComponentController<LocationOrHolder> customerOrBranchRow;

    public CreateOrderDetailsController(ICreateOrderDetailsAdapter adapter) : base(adapter)
    {
    }

    private bool IsBranch => Action.OrderType.IsBranch;

    private Location BranchLocation => Action.GetActionData(ActionDataType.Location);

    private bool IsPurchaseOrderNumberRequired => deviceConfig.CreateOrderPurchaseOrderNumber == FeatureTristateOptions.Required;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // Both searches list customers and branch locations; the order type decides which is taken.
        var destinationOptions = IsBranch ? SearchOptions.BranchLocationsOrHoldersForCreateOrder : SearchOptions.HoldersForCreateOrder;
        destinationOptions.ShowSecondaryText = deviceConfig.ShowShipToAddressOnCreateOrder;
        customerOrBranchRow = new SearchableRowComponentController<LocationOrHolder>(Adapter.CustomerOrBranchLocationSearch, Adapter, destinationOptions,
            new SearchableRowConfig<LocationOrHolder> { SelectedActionAsync = (item, _) => DestinationSelected(item) });
        customerOrBranchRow.Initialize();
        ShowDestination();
        Adapter.ScanCustomer = ScanCustomer;

        var truckRow = new SearchableRowComponentController<Location>(Adapter.TruckSearch, Adapter, SearchOptions.Trucks(showNoneItem: true), new SearchableRowConfig<Location>
        {
            SelectedAction = (truck, _) => Action.SetActionData(ActionDataType.Truck, truck?.ConvertToTruck())
        });
        truckRow.Initialize();
        truckRow.DisplayText = Action.GetActionData(ActionDataType.Truck)?.Name;
        Adapter.ShowTruck = true;

        InitializePriority();

        Adapter.ShowPlannedDeliveryDate = true;
        Adapter.SetPlannedDeliveryDate(new Input<DateTime?>(Action.PlannedDeliveryDate, date => Action.PlannedDeliveryDate = date), DateTime.Today, LocalizableStrings.LabelPlannedDeliveryDate);
        Adapter.ShowRequestedDeliverDate = true;
        Adapter.SetRequestedDeliverByDate(new Input<DateTime?>(Action.RequestedDeliverByDate, date => Action.RequestedDeliverByDate = date), DateTime.Today, LocalizableStrings.LabelRequestedDeliverByDate);

        Adapter.ShowPurchaseOrderNumber = deviceConfig.CreateOrderPurchaseOrderNumber != FeatureTristateOptions.Hidden;
        Adapter.PurchaseOrderNumberRequired = IsPurchaseOrderNumberRequired;
        Adapter.PurchaseOrderNumberLabel = LocalizableStrings.LabelPurchaseOrder;
        Adapter.PurchaseOrderMaxLength = MaxLengths.PurchaseOrder;
        Adapter.PurchaseOrderNumber = new Input<string>(Action.PurchaseOrderNumber, number =>
        {
            Action.PurchaseOrderNumber = number;
            Validate();
        });

        // A customer's own order prints its notes for the customer; otherwise they are for the driver.
        Adapter.NotesLabel = Action.IsFollowOnTrackingAction ? LocalizableStrings.LabelNotes : LocalizableStrings.LabelDeliveryNotes;
        Adapter.Notes = new Input<string>(Action.Notes, notes => Action.Notes = notes);
        Adapter.ShowEmail = Action.IsFollowOnTrackingAction;
        Adapter.EmailLabel = LocalizableStrings.Email;
        Adapter.Email = new Input<string>(Action.NotificationEmailTo, email => Action.NotificationEmailTo = email);

        Validate();
    }

    /// <summary>
    /// Urgent, high or low; the normal priority is none of them.
    /// </summary>
    private void InitializePriority()
    {
        var priorities = new[] { OrderPriority.Urgent, OrderPriority.High, OrderPriority.Low }
            .Select(p => (ISelectableItem)new GenericSelectableItem { ItemId = (int)p, ItemDisplayName = Order.GetVerbiageForPriority(p) })
            .ToList();
        var priorityRow = new SearchableRowComponentController<ISelectableItem>(Adapter.Priority, Adapter, new SearchOptions
        {
            Label = LocalizableStrings.LabelPriority,
            SearchPlaceholder = LocalizableStrings.LabelPriority,
            SearchType = SearchType.CustomList,
            HideSearch = true,
            DisableAutoSelect = true,
            NoneItemText = LocalizableStrings.PriorityNormal,
            Items = priorities
        }, new SearchableRowConfig<ISelectableItem>
        {
            SelectedAction = (item, _) => Action.Priority = item == null ? null : ((OrderPriority)item.ItemId.GetValueOrDefault()).ToString()
        });
        priorityRow.Initialize();
        priorityRow.DisplayText = Enum.TryParse(Action.Priority, out OrderPriority priority) ? Order.GetVerbiageForPriority(priority) : LocalizableStrings.PriorityNormal;
    }

    /// <summary>
    /// A delivery order takes a customer, a branch transfer order a branch location; the other kind
    /// is refused with a warning and the earlier choice stays. A customer other than the one whose
    /// assets were all returned asks first to remove the returns.
    /// </summary>
    private async Task DestinationSelected(LocationOrHolder item)
    {
        Adapter.WarningMessage = null;
        switch (item?.RawObject)
        {
            case Holder holder when !IsBranch:
                if (Action.ReturnAllHolder != null && Action.ReturnAllHolder.TId != holder.TId && !await OrderItemRemover.RemoveAllReturns(Adapter, Action))
                {
                    break;
                }

                Action.Holder = holder;
                break;
            case Location location when IsBranch:
                Action.SetActionData(ActionDataType.Location, location);
                break;
            case not null:
                Adapter.WarningMessage = IsBranch ? LocalizableStrings.InvalidLocationErrorMessage : LocalizableStrings.InvalidCustomerErrorMessage;
                break;
        }

        ShowDestination();
        SaveCrashRecovery();
        Validate();
    }

    private void ShowDestination()
    {
        var holder = IsBranch ? null : Action.Holder;
        customerOrBranchRow.DisplayText = IsBranch ? BranchLocation?.Name : holder?.DisplayName;
        customerOrBranchRow.SecondaryText = deviceConfig.ShowShipToAddressOnCreateOrder && holder?.ShipToAddressId != null
            ? IoC.Resolve<AddressRepository>().Get(holder.ShipToAddressId.Value)?.PodDisplayAddress
            : null;
    }

    private async Task ScanCustomer()
    {
        var scanned = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanCustomer,
            ItemTypes = new[] { ScanItemType.BranchLocationOrHolder },
            NotifyUserOnSuccess = false
        });
        var id = scanned?.FirstOrDefault().TagValueOrDefault();
        if (id.DoesNotHaveValue())
        {
            return;
        }

        var item = new LocationOrHolderSearchDataSource(false).GetByMId(id);
        if (item == null)
        {
            Adapter.WarningMessage = LocalizableStrings.NoExactCustomerMatch.FormatUsing(id);
            return;
        }

        await DestinationSelected(item);
    }

    private void Validate()
    {
        // Removing the returns of another customer may leave the order with no items.
        var hasDestination = IsBranch ? BranchLocation != null : Action.Holder != null;
        Adapter.CanContinue = hasDestination && Action.OrderItems.Any(i => i.HasAnyQuantity)
                              && (!IsPurchaseOrderNumberRequired || Action.PurchaseOrderNumber.HasValue());
    }
}
