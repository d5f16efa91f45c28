/*
 * Runs a screen where the user picks a trip and then an order on that trip, by a searchable trip
 * row, the order list, the scan modal or hardware barcode scans. Subclasses supply the data: all
 * trips, the orders for a trip, lookups by number, messages and scan specifications.
 * InitializeAsync wires the adapter callbacks, restores a trip saved in the authentication
 * session, builds the trip search row and then calls FetchData, which can pick a lone trip and a
 * lone order by itself. The chosen trip lives in action data and the chosen order in Action.Order;
 * Validate enables continuing only while an order is set. Scans try a delivery number before a
 * trip, and unknown tags are matched against the delivery-number and trip specifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseSelectTripOrderController<TSelectTripOrderAdapter, TSelectTripOrderAction, T, TOrder>
    : BaseActionController<TSelectTripOrderAdapter, TSelectTripOrderAction, T>
    where TSelectTripOrderAdapter : class, IBaseSelectTripOrderAdapter<TOrder>
    where TSelectTripOrderAction : class, ISelectTripOrderAction<TOrder>
    where T : BaseSelectTripOrderController<TSelectTripOrderAdapter, TSelectTripOrderAction, T, TOrder>
    where TOrder : BaseOrder
{
    #region Fields

    /// <summary>
    /// Built in InitializeSearchableRow; FetchData and UpdateInputs dereference it, so they only
    /// work after InitializeAsync has reached that step.
    /// </summary>
    private SearchableRowComponentController<OrderTrip> tripSearchRow;
    
    private readonly IPreferencesManager preferencesManager;
    private readonly INavigationProvider navigationProvider;
    private readonly ValidDeliveryNumberSpecification deliveryNumSpec;

    private readonly DeviceConfig deviceConfig;

    private string locationName;

    /// <summary>
    /// Set by SetOrderTrip; while true, SetTripIfOnlyOne does not pick the single available trip
    /// automatically.
    /// </summary>
    private bool isManuallyEnteringOrder;
    
    #endregion
    
    #region Abstract Methods

    protected abstract Task<List<TOrder>> GetOrdersForTripNumber(string tripNumber);

    protected abstract Task<List<OrderTrip>> GetAllTrips();
    
    protected abstract OrderTrip GetTripByTripNumber(string tripNumber);
    
    protected abstract Task<TOrder> GetOrder(string orderNumber);

    protected abstract string NoOrdersAvailableMessage { get; }
    protected abstract SearchOptions TripSearchOptions { get; }

    protected abstract ScanItemsOptions ScanOptions { get; }
    protected abstract BaseSelectTripOrderItemSpecification SelectTripOrderItemSpecification { get; }
    
    protected abstract ValidTripSpecification ValidTripSpecification { get; }

    protected abstract ScanItemType TripScanItemType { get; }

    protected abstract string GetLocationName();

    #endregion

    #region Constructors

    protected BaseSelectTripOrderController(TSelectTripOrderAdapter adapter) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deliveryNumSpec = IoC.Resolve<ValidDeliveryNumberSpecification>();
        
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }
    
    #endregion
    #region Properties

    protected DeviceConfig DeviceConfig => deviceConfig;
    
    #endregion

    #region Overrides of BaseActionController<TSelectTripOrderAdapter,TSelectTripOrderAction,T>

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        // Line-item details are wired only when the device config lists LineItems; otherwise
        // GetOrderDetails is left as the adapter had it.
        if (deviceConfig.OrderDetailsToShowOnSelectOrder != null && deviceConfig.OrderDetailsToShowOnSelectOrder.Contains(OrderDetailDisplayItems.LineItems))
        {
            Adapter.GetOrderDetails = order => Action.GetLineItems(order)?.ToList();
        }
        Adapter.OpenNotesScreen = OpenNotesScreen;
        Adapter.Scan = Scan;
        // A tapped order can be vetoed by CancelChange. Cancelled or delivered orders only show an
        // error and block continuing, without being stored in Action.Order; any other order is
        // stored with EntryMethod.Scanned.
        Adapter.OrderSelected = async o =>
        {
            if (!await CancelChange(o))
            {
                if (o.Status == (int)OrderStatus.Cancelled)
                {
                    Adapter.ErrorMessage = LocalizableStrings.CancelledOrder;
                    Adapter.CanContinue = false;
                }
                else if (o.IsOrderDelivered)
                {
                    Adapter.ErrorMessage = LocalizableStrings.OrderAlreadyDelivered;
                    Adapter.CanContinue = false;
                }
                else
                {
                    Adapter.ErrorMessage = string.Empty;
                    SetOrder(o, EntryMethod.Scanned);   
                }
            }
        };

        // Runs before the search row is built and before FetchData, so a trip saved in the session
        // is already in action data when CheckTripAndLoadOrders reads it.
        RefreshTripFromPreferences();

        InitializeSearchableRow();

        locationName = GetLocationName();

        Adapter.LocationLabel = Action?.LocationLabel;
        Adapter.Location = locationName;
        
        await FetchData();

        Validate();
    }

    private async Task OpenNotesScreen(string label, string notes)
    {
        await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.OrderNotes,
            options: null, data: new OrderNotes
            {
                Label = label,
                Notes = notes
            }, false);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// A null trip list returns before SetOptions, while an empty list sets the options first; both
    /// hide the trip search and show NoOrdersAvailableMessage.
    /// </summary>
    protected async Task FetchData()
    {
        var orderTrips = await GetAllTrips();
        if (orderTrips == null)
        {
            Adapter.ErrorMessage = NoOrdersAvailableMessage;
            Adapter.TripSearch.Visible = false;
            return;
        }
        
        tripSearchRow.SetOptions(TripSearchOptions);
        
        if (orderTrips.None())
        {
            Adapter.ErrorMessage = NoOrdersAvailableMessage;
            Adapter.TripSearch.Visible = false;
            return;
        }

        await CheckTripAndLoadOrders();
        
        if (Action.Order != null)
        {
            // With a planned order the order is fetched again by its number; if that lookup
            // returns null, RefreshOrder clears Action.Order and the list.
            var order = Action.HasPlannedOrder ? await GetOrder(Action.Order.OrderNumber) : Action.Order; 
            RefreshOrder(order);
        }
        
        UpdateInputs();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The default never vetoes. An override that returns true makes the caller drop the new trip
    /// without changing anything.
    /// </summary>
    protected virtual Task<bool> CancelChange(OrderTrip orderTrip)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Same veto as the trip overload, for a selected or scanned order.
    /// </summary>
    protected virtual Task<bool> CancelChange(TOrder order)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Shows only this order in the list, or no list when null. It does not call Validate, so
    /// CanContinue keeps its previous value.
    /// </summary>
    protected virtual void RefreshOrder(TOrder order)
    {
        Action.Order = order;
        Adapter.Orders = order != null ? [order] : null;
        Adapter.SelectedOrder = order;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// If SetTripIfOnlyOne already chose a trip with a single order, Action.Order is set and the
    /// block below is skipped. Otherwise a trip with no orders is forgotten when
    /// HandoffCollectTripNumber is Hidden.
    /// </summary>
    private async Task CheckTripAndLoadOrders()
    {
        await SetTripIfOnlyOne();

        var trip = Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip);
        if (trip is not null && Action.Order == null)
        {
            // Clears the order data: a null delivery number tagged Manual and a null purchase
            // order.
            SetOrder(null, null);
            var orders = await GetOrdersForTripNumber(trip.TripNumber);
            if (orders.None())
            {
                if (deviceConfig.HandoffCollectTripNumber == FeatureTristateOptions.Hidden)
                {
                    // The session is read, changed and assigned back, so the change passes through
                    // the preferences setter. Clearing it there stops RefreshTripFromPreferences
                    // from restoring the trip.
                    var session = preferencesManager.AuthenticationSession;
                    session.OrderTrip = null;
                    preferencesManager.AuthenticationSession = session;
                    Action.SetActionData<OrderTrip>(ActionDataType.OrderTrip, null);
                }
            }
            else
            {
                Adapter.Orders = orders;
            }
        }
    }

    private async Task SetTripIfOnlyOne()
    {
        var trips = await GetAllTrips();
        // Auto-selects only when there is exactly one trip, the user is not entering an order
        // manually and no order is chosen yet.
        if (trips.HasSingleItem() && !isManuallyEnteringOrder && Action.Order == null)
        {
            await SetOrderTrip(trips.Single());
        }
    }

    private void InitializeSearchableRow()
    {
        // The keyedIn flag is not used; every search-row selection goes through the CancelChange
        // veto and then SetOrderTrip.
        tripSearchRow = new SearchableRowComponentController<OrderTrip>(Adapter.TripSearch, Adapter, TripSearchOptions, new SearchableRowConfig<OrderTrip>
        {
            SelectedAction = async (orderTrip, keyedIn) =>
            {
                if (!await CancelChange(orderTrip))
                {
                    await SetOrderTrip(orderTrip);
                }    
            }
        });
        
        tripSearchRow.Initialize();
    }

    /// <summary>
    /// A null trip clears the trip from action data and does not set TripAddedThisSession. For a
    /// manual order the trip's orders are not loaded. Every call ends by refreshing the display,
    /// validating and saving crash recovery.
    /// </summary>
    protected async Task SetOrderTrip(OrderTrip orderTrip, bool isManualOrder=false)
    {
        Action.SetActionData<OrderTrip>(ActionDataType.OrderTrip, orderTrip);
        isManuallyEnteringOrder = isManualOrder;
        if (orderTrip is not null)
        {
            Action.SetActionData<bool?>(ActionDataType.TripAddedThisSession, true);
            if (!isManualOrder)
            {
                await LoadOrders(orderTrip.TripNumber);
            }
        }

        UpdateInputs();
        Validate();
        SaveCrashRecovery();
    }

    protected virtual void SetOrder(TOrder order, EntryMethod? entryMethod)
    {
        // The delivery number is stored as a ScannedItem tagged with the given entry method, or
        // Manual when none is given. For example, SetOrder(null, null) stores a null number tagged
        // Manual.
        Action.SetActionData(BaseDeliveryAction.DataKey.DeliveryNumber, entryMethod.HasValue ? ScannedItem.WithTag(order?.OrderNumber, entryMethod.Value) : ScannedItem.WithTag(order?.OrderNumber, EntryMethod.Manual));
        Action.SetActionData(ActionDataType.PurchaseOrder, order?.PurchaseOrderNumber);
        Action.Order = order;

        // A real order enables continuing first; the status checks below can then turn it back
        // off.
        if (order is not null)
        {
            Adapter.ErrorMessage = null;
            Adapter.CanContinue = true;
        }

        // Cancelled and delivered orders stay in Action.Order, but the early return skips Validate
        // and SaveCrashRecovery, so CanContinue stays false.
        if (order?.Status == (int)OrderStatus.Cancelled)
        {
            Adapter.ErrorMessage = LocalizableStrings.CancelledOrder;
            Adapter.CanContinue = false;
            return;
        }
        else if (order?.IsOrderDelivered is true)
        {
            Adapter.ErrorMessage = LocalizableStrings.OrderAlreadyDelivered;
            Adapter.CanContinue = false;
            return;
        }

        Validate();
        SaveCrashRecovery();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        RefreshTripFromPreferences();
        UpdateInputs();
    }

    /// <summary>
    /// Only fills a missing trip, and only while no order is chosen. It never replaces a trip that
    /// is already in action data.
    /// </summary>
    protected virtual void RefreshTripFromPreferences()
    {
        if (preferencesManager.AuthenticationSession?.OrderTrip is not null)
        {
            if (Action?.GetActionData<OrderTrip>(ActionDataType.OrderTrip) == null)
            {
                if (Action?.Order == null)
                {
                    Action?.SetActionData(ActionDataType.OrderTrip, preferencesManager.AuthenticationSession.OrderTrip);
                }
            }
        }
    }

    protected void UpdateInputs()
    {
        // A missing trip gives a null number, which clears the search row text.
        tripSearchRow.DisplayText = Action?.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber;
    }
    
    /// <summary>
    /// Exactly one order is selected automatically; with zero or several, the order is cleared. For
    /// example, a trip with three orders lists all three, leaves Action.Order null, and the later
    /// Validate disables continuing.
    /// </summary>
    private async Task LoadOrders(string tripNumber)
    {
        var result = await GetOrdersForTripNumber(tripNumber);
        
        Adapter.Orders = result;

        if (result.HasSingleItem())
        {
            var order = result.Single();

            SetOrder(order, EntryMethod.Scanned);
            Adapter.SelectedOrder = order;
        }
        else
        {
            Action.Order = null;
            SetOrder(null, null);
        }
    }

    protected virtual void Validate()
    {
        if (Adapter is null)
        {
            return;
        }
        
        // Continuing depends only on an order being set, not on its status.
        Adapter.CanContinue = Action?.Order is not null;
    }
    
    #endregion
    
    #region Scanning

    private async Task Scan()
    {
        var scanned = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, ScanOptions);
        // Only the first scanned item is parsed; an empty result from the modal does nothing.
        if (scanned.None())
        {
            return;
        }

        await ParseScan(scanned[0]);
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        var scannedItem = ScannedItem.FromHardwareScan(value);
        
        // A hardware scan the specification rejects shows its localized error as a toast and
        // signals failure, without being parsed.
        if (SelectTripOrderItemSpecification.IsSatisfiedBy(scannedItem))
        {
            await ParseScan(scannedItem);
        }
        else
        {
            Adapter.ShowToast(SelectTripOrderItemSpecification.LocalizedErrorMessageFor(scannedItem));
            NotifyUser(false);
        }
    }
    
    /// <summary>
    /// SingleOrDefault throws if the compound result holds more than one part of the same type.
    /// </summary>
    private async Task ParseScan(ScannedItem scannedItem)
    {
        var found = true;

        var result = scannedItem.CompoundResult;
        
        // Delivery Number
        var orderTripResult = result?.SingleOrDefault(r => r.Type == ScanItemType.DeliveryNumber);
        if (orderTripResult is not null)
        {
            // The delivery number is handled first. A trip in the same scan is applied only if
            // there was no delivery number or it was found. For example, a tag with an unknown
            // delivery number and a valid trip leaves the trip unset and reports failure.
            found = await SetOrderFromScan(orderTripResult.Value);
        }

        // Trip
        var tripResult = result?.SingleOrDefault(r => r.Type.In(ScanItemType.OrderTrip, ScanItemType.Trip));
        if (tripResult is not null)
        {
            if (found)
            {
                found = await SetTripFromScan(tripResult.Value);
            }
        }

        var unknownResult = result?.SingleOrDefault(r => r.Type == ScanItemType.UnknownItem);
        // Without an unknown part, the combined outcome is reported here. With one,
        // HandleUnknownItem does its own reporting and the earlier outcome is not reported.
        if (unknownResult is null)
        {
            NotifyUser(found);
            return;
        }

        await HandleUnknownItem(scannedItem);
    }

    private async Task HandleUnknownItem(ScannedItem scannedItem)
    {
        var itemTypes = new List<ScanItemType>();
        var options = new List<MenuOption>();
        var value = scannedItem.TagValueOrDefault();

        // The raw tag value is tested against both specifications, so one value can match as a
        // delivery number, as a trip, or as both.
        if (deliveryNumSpec.IsSatisfiedBy(scannedItem))
        {
            itemTypes.Add(ScanItemType.DeliveryNumber);
            options.Add(new MenuOption(
                LocalizableStrings.LabelDeliveryNumber, async () => { await SetOrderFromScan(value); }));
        }
       
        if (ValidTripSpecification.IsSatisfiedBy(scannedItem))
        {
            itemTypes.Add(TripScanItemType);
            options.Add(new MenuOption(
                LocalizableStrings.LabelTrip, async () => { await SetTripFromScan(value); }));
        }

        // No match gives an error dialog. A single match is applied at once and its result
        // reported. Two matches ask the user through a menu, and the menu actions do not call
        // NotifyUser.
        if (itemTypes.None())
        {
            await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnknownTruckTripOrDeliveryNumberTag,
                LocalizableStrings.UnknownTagTitle);

            NotifyUser(false);
        }
        else if (itemTypes.HasSingleItem())
        {
            bool valid = false;

            var itemType = itemTypes.Single();
                
            if (itemType == TripScanItemType)
            {
                valid = await SetTripFromScan(value);
            }
            else if (itemType == ScanItemType.DeliveryNumber)
            {
                valid = await SetOrderFromScan(value);
            }
            
            NotifyUser(valid);
        }
        else
        {
            Adapter.PlaySound(Sound.SelectionNeeded);
            
            Adapter.ShowMenu(LocalizableStrings.TagTypeTitle, options);
        }
    }
    
    private async Task<bool> SetTripFromScan(string tripNumber)
    {
        // The trip is looked up synchronously among the subclass's trips. A vetoed change returns
        // false without a toast; a trip that is not found shows a toast.
        var trip = GetTripByTripNumber(tripNumber);
        if (trip is not null)
        {
            if (await CancelChange(trip))
            {
                return false;
            }
            
            await SetOrderTrip(trip);
            return true;
        }

        Adapter.ShowToast(LocalizableStrings.TripNotFound.FormatUsing(tripNumber));
        
        return false;
    }

    private async Task<bool> SetOrderFromScan(string orderNumber)
    {
        var order = await GetOrder(orderNumber);
        if (order == null)
        {
            Adapter.ShowToast(LocalizableStrings.DeliveryNumberNotFound.FormatUsing(orderNumber));
            return false;
        }

        if (await CancelChange(order))
        {
            return false;
        }
        
        // The order's own trip is set first; if that trip is not found, SetOrderTrip receives null
        // and clears the trip. SetOrderTrip can load and auto-select the trip's orders, so the
        // list and selection are overwritten afterwards to show only the scanned order.
        var trip = GetTripByTripNumber(order.TripNumber);
        await SetOrderTrip(trip);
        
        Adapter.Orders = [order];
        Adapter.SelectedOrder = order;
        
        SetOrder(order, EntryMethod.Scanned);

        return true;
    }
    
    #endregion
}
