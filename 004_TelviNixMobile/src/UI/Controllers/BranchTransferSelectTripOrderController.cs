/*
 * Drives the trip-and-order selection step of a branch transfer at the session's default location.
 * Trips for that location are loaded once through the action, cached in a field, and reused for
 * trip lookup, the trip search list and the accepted scan values. Orders are fetched through the
 * action by trip or by order number, and each chosen order number is recorded on the action with
 * its entry method. The order number present at initialization is kept so that reason codes are
 * cleared when the user moves on with a different order.
 */
using ServiceStack;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class BranchTransferSelectTripOrderController : BaseSelectTripOrderController<IBranchTransferSelectTripOrderAdapter, BaseBranchTransferAction, BranchTransferSelectTripOrderController, Order>
{
    private readonly IPreferencesManager preferencesManager;
    private readonly LocationRepository locationRepository;
    private readonly BranchTransferSelectTripOrderItemSpecification selectTripOrderItemSpec;
    private readonly ValidTripSpecification tripSpec;
    /// <summary>
    /// Trip cache filled only by GetAllTrips; it stays null until a load succeeds.
    /// </summary>
    private List<OrderTrip> trips;
    /// <summary>
    /// Captured after base initialization so BeforeNext can tell whether the selected order
    /// changed.
    /// </summary>
    private string initialOrderNumber;

    public BranchTransferSelectTripOrderController(IBranchTransferSelectTripOrderAdapter adapter) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        locationRepository = IoC.Resolve<LocationRepository>();
        selectTripOrderItemSpec = IoC.Resolve<BranchTransferSelectTripOrderItemSpecification>();
        tripSpec = IoC.Resolve<ValidTripSpecification>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        initialOrderNumber = Action?.Order?.OrderNumber;
    }

    protected override string GetLocationName()
        => locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId.Value)?.Name;

    protected override Task<List<Order>> GetOrdersForTripNumber(string tripNumber)
        => Action.GetOrdersForTripNumber(Adapter, tripNumber);

    protected override async Task<List<OrderTrip>> GetAllTrips()
    {
        // A cached list returns at once with no progress indicator; a failed load leaves the cache
        // null, so the next call retries.
        if (trips is not null)
        {
            return trips;
        }

        return await ((IAdapter)Adapter).ShowProgressIndicatorFor(async () =>
        {
            var storeTId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;

            var tripsResponse = await Action.GetTrips(storeTId);

            if (tripsResponse.IsInvalid)
            {
                Adapter.ShowToast(LocalizableStrings.UnableToLoadTrips);

                // Returns null, not an empty list, and leaves the cache as it was.
                return null;
            }

            // Only trip numbers are kept; a null Data yields a null cache.
            trips = tripsResponse.Data
                ?.Select(t => new OrderTrip {
                    TripNumber = t.TripNumber
                })
                .ToList();

            return trips;
        }, null, null, null, LocalizableStrings.RetrieveTripsProgressMessage);
    }

    protected override OrderTrip GetTripByTripNumber(string tripNumber)
    {
        if (tripNumber.DoesNotHaveValue())
        {
            return null;
        }

        // SingleOrDefault throws if two cached trips share a number ignoring case, so numbers must
        // be unique; a new OrderTrip with just the number is returned.
        var item = trips?.SingleOrDefault(t => t.TripNumber.EqualsIgnoreCase(tripNumber));

        return item == null ? null : new OrderTrip
        {
            TripNumber = item.TripNumber
        };
    }

    protected override Task<Order> GetOrder(string orderNumber)
        => Action.GetOrder(Adapter, orderNumber);

    protected override string NoOrdersAvailableMessage => LocalizableStrings.NoBranchTransferOrdersAvailableWarningMessage;

    protected override SearchOptions TripSearchOptions => new()
    {
        Label = LocalizableStrings.LabelTrip,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
        SearchType = SearchType.CustomList,
        Items = trips?.Cast<ISelectableItem>().ToList(),
        AllowableScanValues = trips?.Select(t => t.TripNumber).ToList(),
        Required = true,
        NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage,
        OverrideScanItemType = ScanItemType.Trip
    };

    protected override ScanItemsOptions ScanOptions => new()
    {
        Title = LocalizableStrings.ScanAnItemPrompt,
        ItemTypes = new[] {
            ScanItemType.Trip,
            ScanItemType.OrderNumber
        },
        Instructions = LocalizableStrings.ScanTripDeliveryNumberInstructions,
        NotifyUser = false
    };

    protected override BaseSelectTripOrderItemSpecification SelectTripOrderItemSpecification => selectTripOrderItemSpec;

    protected override ValidTripSpecification ValidTripSpecification => tripSpec;

    protected override ScanItemType TripScanItemType => ScanItemType.Trip;

    protected override void Validate()
    {
        if (Adapter is null || Action is null)
        {
            return;
        }

        base.Validate();
        // On the action's last step the button reads Save instead of Next.
        Adapter.NextLabel = Action.IsLastView(Action.CurrentStep) ? LocalizableStrings.MenuSave : LocalizableStrings.MenuNext;
    }

    protected override void BeforeNext()
    {
        // Example: opened with order A, now on B, so reason codes tied to A are cleared; staying
        // on A keeps them.
        if (Action.Order.OrderNumber != initialOrderNumber)
        {
            Action.ClearReasonCodes();
        }
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();

        // When the trip cache holds nothing after reconnecting, data is fetched again.
        if (trips.None())
        {
            await FetchData();
        }

        Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();

        Validate();
    }

    protected override void SetOrder(Order order, EntryMethod? entryMethod = null)
    {
        // Order number is stored tagged with its entry method, defaulting to Manual, before the
        // base class applies the order.
        Action.SetActionData(ActionDataType.OrderNumber,
            entryMethod.HasValue ?
                ScannedItem.WithTag(order?.OrderNumber, entryMethod.Value)
                : ScannedItem.WithTag(order?.OrderNumber, EntryMethod.Manual));

        base.SetOrder(order, entryMethod);
    }
}
