/*
 * Selects the trip and maintenance order for a maintenance work order action, by scanning, by
 * listing trips, or through a modal for manual order entry. The base controller drives the
 * selection, and the overrides here supply maintenance-order data from the repository, the
 * specifications that filter trips and items, and the scan settings. ManuallyEnterOrder opens the
 * entry modal, prefilled by GetAdHocOrderInfo. When the returned order is accepted,
 * SetManuallyEnteredOrder copies the holder, purchase order and trip onto the shared Action and
 * the adapter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class MaintenanceWorkOrderSelectTripOrderController : BaseSelectTripOrderController<IMaintenanceWorkOrderSelectTripOrderAdapter, MaintenanceWorkOrderAction, MaintenanceWorkOrderSelectTripOrderController, MaintenanceOrder>
{
    private readonly IMaintenanceOrderRepository maintenanceOrderRepository;
    private readonly INavigationProvider navigationProvider;
    private readonly MaintenanceWorkOrderSelectTripOrderItemSpecification selectTripOrderItemSpec;
    private readonly ValidLocalMaintenanceWorkOrderTripSpecification tripSpec;
    private readonly IPreferencesManager preferencesManager;
    private readonly LocationRepository locationRepository;
    /// <summary>
    /// A scan can be either a maintenance work order trip or a maintenance work order number.
    /// NotifyUser is false here.
    /// </summary>
    protected override ScanItemsOptions ScanOptions { get; } = new()
    {
        Title = LocalizableStrings.ScanAnItemPrompt,
        ItemTypes = [ScanItemType.MaintenanceWorkOrderTrip, ScanItemType.MaintenanceWorkOrderNumber],
        Instructions = LocalizableStrings.ScanTripMaintenanceWorkOrderNumberInstructions,
        NotifyUser = false,
    };

    public MaintenanceWorkOrderSelectTripOrderController(IMaintenanceWorkOrderSelectTripOrderAdapter adapter) : base(adapter)
    {
        maintenanceOrderRepository = IoC.Resolve<IMaintenanceOrderRepository>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        selectTripOrderItemSpec = IoC.Resolve<MaintenanceWorkOrderSelectTripOrderItemSpecification>();
        tripSpec = IoC.Resolve<ValidLocalMaintenanceWorkOrderTripSpecification>();
        locationRepository = IoC.Resolve<LocationRepository>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Wired after base initialization so the adapter's manual-entry command opens the modal
        // below.
        Adapter.ManuallyEnterOrder = ManuallyEnterOrder;
    }

    protected override ScanItemType TripScanItemType { get; } = ScanItemType.MaintenanceWorkOrderTrip;

    protected override SearchOptions TripSearchOptions { get; } = SearchOptions.MaintenanceOrderTrips(false, false);

    protected override BaseSelectTripOrderItemSpecification SelectTripOrderItemSpecification => selectTripOrderItemSpec;
    protected override ValidTripSpecification ValidTripSpecification => tripSpec;
    protected override string NoOrdersAvailableMessage => LocalizableStrings.NoMaintenanceWorkOrdersAvailableWarningMessage;
    
    /// <summary>
    /// Repository lookups are synchronous and are wrapped in completed tasks to fit the base
    /// class's async signatures.
    /// </summary>
    protected override Task<List<OrderTrip>> GetAllTrips() => Task.FromResult(maintenanceOrderRepository.GetAllTrips().ToList());

    protected override string GetLocationName()
    {
        // Returns null when the session has no inventory location. It also returns null when the
        // location id is not found in the location repository.
        if (preferencesManager.AuthenticationSession.InventoryLocation is null)
        {
            return null;
        }

        return locationRepository.GetLocation(preferencesManager.AuthenticationSession.InventoryLocation.TId)?.Name;
    }

    protected override Task<MaintenanceOrder> GetOrder(string orderNumber) => Task.FromResult(maintenanceOrderRepository.GetOrderByOrderNumber(orderNumber));

    protected override Task<List<MaintenanceOrder>> GetOrdersForTripNumber(string tripNumber) => Task.FromResult(maintenanceOrderRepository.GetMaintenanceOrdersByTripNumber(tripNumber));

    protected override OrderTrip GetTripByTripNumber(string tripNumber) => maintenanceOrderRepository.GetTripByTripNumber(tripNumber);

    /// <summary>
    /// Applies a manually entered order as the only order shown and selected. The entry method is
    /// Manual only when the order number was keyed in; otherwise it is Scanned. The holder, the
    /// keyed-in flag and the purchase order are stored on the Action so GetAdHocOrderInfo can
    /// restore them.
    /// </summary>
    private async Task SetManuallyEnteredOrder(MaintenanceWorkOrderInfo info)
    {
        SetOrder(info.Order, info.IsOrderNumberKeyedIn ? EntryMethod.Manual : EntryMethod.Scanned);
        Action.Holder = info.Holder;
        Action.KeyedInHolder = info.IsHolderKeyedIn;
        Action.SetActionData(ActionDataType.PurchaseOrder, info.PurchaseOrderNumber);
        Adapter.Orders = [info.Order];
        Adapter.SelectedOrder = info.Order;

        // An empty trip number clears the trip (null). Otherwise a trip is built that carries only
        // the number.
        var trip = !info.TripNumber.HasValue() ? null : new OrderTrip {TripNumber = info.TripNumber};

        await SetOrderTrip(trip, true);
    }

    private async Task ManuallyEnterOrder()
    {
        // The modal starts from the prefill built by GetAdHocOrderInfo, which may be null. A null
        // result means no order came back, and nothing changes.
        var moi = await navigationProvider.ShowModalAsync<MaintenanceWorkOrderInfo>(Adapter, MobileViews.MaintenanceEnterOrderInfo, null, GetAdHocOrderInfo(), false);

        if (moi is null)
        {
            return;
        }

        // The entered order is applied only when CancelChange returns false.
        var confirmedCancel = await CancelChange(moi.Order);

        if (!confirmedCancel)
        {
            await SetManuallyEnteredOrder(moi);
        }
    }

    /// <summary>
    /// Picks the prefill for the modal. If the current order was entered by hand, every field is
    /// restored so the user edits that entry. If not, and the session has a trip, only its trip
    /// number is filled in. In all other cases the result is null.
    /// </summary>
    private MaintenanceWorkOrderInfo GetAdHocOrderInfo()
    {
        if (Action.Order is {IsManuallyEntered: true})
        {
            return new MaintenanceWorkOrderInfo
            {
                Holder = Action.Holder,
                IsHolderKeyedIn = Action.KeyedInHolder,
                Order = Action.Order,
                PurchaseOrderNumber = Action.GetActionData<string>(ActionDataType.PurchaseOrder),
                TripNumber = Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber,
            };
        }
        
        var authSession = preferencesManager.AuthenticationSession;

        if (authSession?.OrderTrip != null)
        {
            return new MaintenanceWorkOrderInfo { TripNumber = authSession.OrderTrip.TripNumber };
        }

        return null;
    }
}
