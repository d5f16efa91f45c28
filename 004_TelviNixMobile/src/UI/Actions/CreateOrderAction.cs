using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Creates a pending order: a delivery to (and pickup from) a customer, or a branch transfer to
/// another location. The order type, items, customer, dates and notes are kept in the action data
/// and sent as one pending order when the action is saved.
/// </summary>
public class CreateOrderAction : PersistedAction, ICreateOrderAction
{
    private const string OrderTypeStateKey = "CreateOrderAction_OrderType";
    private const string OrderItemsStateKey = "CreateOrderAction_OrderItems";
    private const string PlannedDeliveryDateStateKey = "CreateOrderAction_PlannedDeliveryDate";
    private const string RequestedDeliverByDateStateKey = "CreateOrderAction_RequestedDeliverByDate";
    private const string NotesStateKey = "CreateOrderAction_Notes";
    private const string PriorityStateKey = "CreateOrderAction_Priority";
    private const string ReturnAllHolderStateKey = "CreateOrderAction_ReturnAllHolder";
    private const string NotificationEmailToStateKey = "CreateOrderAction_NotificationEmailTo";

    private readonly OrdersService ordersService;
    private readonly IPreferencesManager preferencesManager;

    public CreateOrderAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        ordersService = IoC.Resolve<OrdersService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();

        // Only set on a new action, so values from crash recovery are kept.
        InitializeIfNotSet(OrderItemsStateKey, new List<OrderItem>());
        InitializeIfNotSet(PlannedDeliveryDateStateKey, (DateTime?)GetDefaultPlannedDeliveryDate(IoC.Resolve<IDeviceConfigManager>().Current));
    }

    /// <summary>
    /// The configured number of days from today, moved to the following Monday when it falls on a
    /// weekend and weekends are to be avoided.
    /// </summary>
    private static DateTime GetDefaultPlannedDeliveryDate(DeviceConfig deviceConfig)
    {
        var date = DateTime.Today.AddDays(Math.Max(0, deviceConfig.DaysInFutureForDefaultPlannedDeliveryDate));

        if (deviceConfig.DefaultPlannedDeliveryDateAvoidWeekend)
        {
            if (date.DayOfWeek == DayOfWeek.Saturday)
                date = date.AddDays(2);
            else if (date.DayOfWeek == DayOfWeek.Sunday)
                date = date.AddDays(1);
        }

        return date;
    }

    #region Order

    /// <summary>
    /// Null until the user has chosen a type.
    /// </summary>
    public OrderType OrderType
    {
        get => GetActionData<OrderType>(OrderTypeStateKey);
        set => SetActionData(OrderTypeStateKey, value);
    }

    /// <summary>
    /// The list is the stored one, so items added or removed through it are kept.
    /// </summary>
    public List<OrderItem> OrderItems
    {
        get => GetActionData<List<OrderItem>>(OrderItemsStateKey);
        set => SetActionData(OrderItemsStateKey, value ?? new List<OrderItem>());
    }

    /// <summary>
    /// The customer of a delivery order.
    /// </summary>
    public Holder Holder
    {
        get => GetActionData(ActionDataType.Holder);
        set => SetActionData(ActionDataType.Holder, value);
    }

    /// <summary>
    /// The customer all assets are picked up from when returns were added for a whole holder.
    /// </summary>
    public Holder ReturnAllHolder
    {
        get => GetActionData<Holder>(ReturnAllHolderStateKey);
        set => SetActionData(ReturnAllHolderStateKey, value);
    }

    public DateTime? PlannedDeliveryDate
    {
        get => GetActionData<DateTime?>(PlannedDeliveryDateStateKey);
        set => SetActionData(PlannedDeliveryDateStateKey, value);
    }

    public DateTime? RequestedDeliverByDate
    {
        get => GetActionData<DateTime?>(RequestedDeliverByDateStateKey);
        set => SetActionData(RequestedDeliverByDateStateKey, value);
    }

    public string PurchaseOrderNumber
    {
        get => GetActionData(ActionDataType.PurchaseOrder);
        set => SetActionData(ActionDataType.PurchaseOrder, value);
    }

    public string Notes
    {
        get => GetActionData<string>(NotesStateKey);
        set => SetActionData(NotesStateKey, value);
    }

    /// <summary>
    /// The name of an order priority; a value that is not one is sent as normal priority.
    /// </summary>
    public string Priority
    {
        get => GetActionData<string>(PriorityStateKey);
        set => SetActionData(PriorityStateKey, value);
    }

    /// <summary>
    /// The location the order goes out from; without one the session's default location is used.
    /// </summary>
    public int? OriginLocationId
    {
        get => GetActionData(ActionDataType.OriginLocationId);
        set => SetActionData(ActionDataType.OriginLocationId, value);
    }

    /// <summary>
    /// Sent only for orders placed by a follow-on tracking user.
    /// </summary>
    public string NotificationEmailTo
    {
        get => GetActionData<string>(NotificationEmailToStateKey);
        set => SetActionData(NotificationEmailToStateKey, value);
    }

    /// <summary>
    /// Orders placed by a follow-on tracking (customer) user carry their notes to the customer and
    /// record who ordered.
    /// </summary>
    public bool IsFollowOnTrackingAction => preferencesManager?.CurrentUserIsFollowOnTracker ?? false;

    public string ShipCountString => (OrderItems?.ShipQuantity() ?? 0m).Normalize();

    public string ReturnCountString => ((decimal)(OrderItems?.ReturnQuantity() ?? 0)).Normalize();

    #endregion

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await ordersService.CreatePendingOrder(this);
    }
}
