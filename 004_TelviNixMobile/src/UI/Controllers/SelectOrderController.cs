/*
 * Runs the screen where the driver chooses the order for a delivery: by picking a trip and one of
 * its orders, by scanning a trip or delivery number, or by entering an order by hand. The chosen
 * trip and order live on the action, as action data and Action.Order, and the adapter's order list
 * and selection are kept in step with them; SetOrderTrip and SetOrder also save crash recovery.
 * Before a trip or order change takes effect, HolderChangeCancelled checks whether it would move
 * the delivery to another holder while bulk tanks are recorded, and asks the driver. The driver
 * can then remove those tanks or go back to the previous trip and order. previousOrder holds the
 * order last committed, and ValidateNextAsync compares against it to offer clearing items before
 * moving on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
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

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectOrderController : BaseActionController<ISelectOrderAdapter, DeliveryAction, SelectOrderController>
    {
        /// <summary>
        /// Built in InitializeSearchableRow; UpdateInputs writes its DisplayText, so the row must
        /// exist before any UpdateInputs call.
        /// </summary>
        private SearchableRowComponentController<OrderTrip> tripSearchRow;

        private readonly OrderRepository orderRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly INavigationProvider navigationProvider;
        private readonly SelectOrderItemSpecification selectOrderItemSpec;
        private readonly ValidOrderTripSpecification tripSpec;
        private readonly ValidDeliveryNumberSpecification deliveryNumSpec;
        private readonly LocationRepository locationRepository;
        private readonly TruckRepository truckRepository;
        private readonly HolderRepository holderRepository;
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Set by RefreshOrder and at the end of ValidateNextAsync. HolderChangeCancelled falls
        /// back to it when Action.Order is null.
        /// </summary>
        private Order previousOrder;

        public SelectOrderController(ISelectOrderAdapter adapter) : base(adapter)
        {
            orderRepository = IoC.Resolve<OrderRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            selectOrderItemSpec = IoC.Resolve<SelectOrderItemSpecification>();
            tripSpec = IoC.Resolve<ValidOrderTripSpecification>();
            deliveryNumSpec = IoC.Resolve<ValidDeliveryNumberSpecification>();
            locationRepository = IoC.Resolve<LocationRepository>();
            truckRepository = IoC.Resolve<TruckRepository>();
            holderRepository = IoC.Resolve<HolderRepository>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override void Initialize()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            base.Initialize();
            // Must run before UpdateInputs further down, which dereferences tripSearchRow.
            InitializeSearchableRow();

            // Order details are offered only when the device config lists LineItems; with a null
            // list the adapter gets no GetOrderDetails delegate.
            if(deviceConfig.OrderDetailsToShowOnSelectOrder != null && deviceConfig.OrderDetailsToShowOnSelectOrder.Contains(OrderDetailDisplayItems.LineItems)) {
                Adapter.GetOrderDetails = id =>
                {
                    var lineItems = Action.GetLineItems(id, true, true, true);
                    return lineItems?.ToList();
                };
            }

            Adapter.Scan = Scan;
            Adapter.ManuallyEnterOrder = ManuallyEnterOrder;
            // A tapped order goes through the holder check first; if the driver cancels, the
            // previous trip and order are restored instead. It is recorded with
            // EntryMethod.Scanned.
            Adapter.OrderSelected = async o =>
            {
                if (!await HolderChangeCancelled(o))
                    SetOrder(o, EntryMethod.Scanned);
            };
            // The session trip is copied in first, so CheckTripAndLoadOrders can load its orders
            // when no single trip gets picked automatically.
            RefreshTripFromPreferences();
            CheckTripAndLoadOrders();

            // With no trips at all, the trip search is hidden and only the warning and manual
            // entry remain.
            if(orderRepository.GetAllTrips().None())
            {
                Adapter.WarningMessage = LocalizableStrings.NoOrdersAvailableWarningMessage;
                Adapter.TripSearch.Visible = false;
            }

            if (Action.Order != null)
            {
                // An order with Id above zero is stored, so it is reloaded from the repository. An
                // ad-hoc order (Id 0 or below) is used as it is.
                var order = Action.Order.Id > 0 ? orderRepository.Get(Action.Order.Id) : Action.Order; // set the joins
                RefreshOrder(order);
            }

            UpdateInputs();
            Validate();
        }

        /// <summary>
        /// Also sets previousOrder, so a restored order counts as committed, and ValidateNextAsync
        /// only prompts if the driver then picks a different one.
        /// </summary>
        private void RefreshOrder(Order order)
        {
            Action.Order = order;
            Adapter.Orders = new List<Order> { order };
            Adapter.SelectedOrder = order;
            previousOrder = order;
        }

        /// <summary>
        /// Loads the trip's orders only while no order is chosen. If SetTripIfOnlyOne already
        /// selected a single-order trip's order, Action.Order is set and this block is skipped.
        /// </summary>
        private void CheckTripAndLoadOrders()
        {
            SetTripIfOnlyOne();

            var orderTrip = Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip);

            if (orderTrip != null && Action.Order == null)
            {
                var orders = orderRepository.GetOrdersByTripNumber(orderTrip.TripNumber);

                if (orders.None()) // trip has no orders, clear it
                {
                    // Only when HandoffCollectTripNumber is at its enum default is an empty trip
                    // cleared from both the saved session and the action; otherwise the trip stays
                    // but no orders are listed.
                    if(deviceConfig.HandoffCollectTripNumber == default(FeatureTristateOptions))
                    {
                        var authSession = preferencesManager.AuthenticationSession;
                        authSession.OrderTrip = null;
                        preferencesManager.AuthenticationSession = authSession;

                        Action.SetActionData(ActionDataType.OrderTrip, (OrderTrip)null);
                    }

                    return;
                }

                // Several orders are listed with none selected, so Continue stays off until the
                // driver taps one.
                Adapter.Orders = orders;
            }
        }

        private void SetTripIfOnlyOne()
        {
            var trips = orderRepository.GetAllTrips();

            // A single trip is chosen automatically, while with none or several the driver
            // chooses. An order already chosen or restored is kept.
            if (trips.HasSingleItem() && Action.Order == null)
            {
                // SetOrderTrip loads the trip's orders, and a trip with exactly one order also
                // gets that order selected.
                SetOrderTrip(trips.Single(), false);
            }
        }

        private void InitializeSearchableRow()
        {
            // Choosing a trip in the search row runs the holder check on that trip's orders before
            // the trip is applied.
            tripSearchRow = new SearchableRowComponentController<OrderTrip>(Adapter.TripSearch, Adapter, SearchOptions.OrderTrips(), new SearchableRowConfig<OrderTrip>
            {
                SelectedAction = async (orderTrip, keyedIn) =>
                {
                    if(!await HolderChangeCancelled(orderTrip))
                        SetOrderTrip(orderTrip, false);
                }
            });

            tripSearchRow.Initialize();
        }

        /// <summary>
        /// A null trip clears the trip from the action. isManualOrder skips LoadOrders, so a
        /// hand-entered order's single-item list is not replaced by the trip's orders.
        /// </summary>
        private void SetOrderTrip(OrderTrip orderTrip, bool isManualOrder = false)
        {
            Action.SetActionData(ActionDataType.OrderTrip, orderTrip);
            
            if (orderTrip != null)
            {
                Action.SetActionData(ActionDataType.TripAddedThisSession, true);

                if (!isManualOrder)
                {
                    LoadOrders(orderTrip.TripNumber);
                }
            }

            UpdateInputs();
            Validate();
            SaveCrashRecovery();
        }

        private void SetOrder(Order order, EntryMethod entryMethod)
        {
            // The delivery number is tagged with how it was entered; a null order stores a null
            // number.
            Action.SetActionData(BaseDeliveryAction.DataKey.DeliveryNumber, ScannedItem.WithTag(order?.OrderNumber, entryMethod));
            Action.SetActionData(ActionDataType.PurchaseOrder, order?.PurchaseOrderNumber);
            Action.Order = order;
            // A branch transfer takes its origin from the order only when DeliverFromLocationId is
            // positive; otherwise any origin already stored is left alone. Every other order
            // clears the origin.
            Action.IsBranchTransfer = IsBranchTransfer(order);

            if (Action.IsBranchTransfer)
            {
                if(order != null && order.DeliverFromLocationId > 0) Action.SetActionData(ActionDataType.OriginLocationId, order.DeliverFromLocationId);
            }
            else
            {
                Action.SetActionData(ActionDataType.OriginLocationId, default(int?));
            }

            if (order != null && order.HolderStr.HasValue())
            {
                var holder = holderRepository.GetByHolderStrOrDeliveryId(order.HolderStr);
                // The holder is looked up by HolderStr. When none is found, one is built from the
                // order's own fields, with TId 0 when HolderId is null.
                Action.Holder = holder ?? new Holder { MId = order.HolderStr, Name = order.HolderName, TId = order.HolderId ?? 0 };
            }
            else
            {
                Action.Holder = null;
            }

            Validate();
            SaveCrashRecovery();
        }

        /// <summary>
        /// SetOrder runs first and derives the holder and purchase order from the order. The holder
        /// and PO the driver typed are written afterwards, so they win.
        /// </summary>
        private void SetManuallyEnteredOrder(DeliveryOrderInfo deliveryOrderInfo)
        {
            SetOrder(
                deliveryOrderInfo.Order,
                (deliveryOrderInfo.IsOrderNumberKeyedIn ? EntryMethod.Manual : EntryMethod.Scanned)
            );
            Action.Holder = deliveryOrderInfo.Holder;
            Action.KeyedInHolder = deliveryOrderInfo.IsHolderKeyedIn;
            Action.SetActionData(ActionDataType.PurchaseOrder, deliveryOrderInfo.PurchaseOrderNumber);
            Adapter.Orders = new List<Order> { deliveryOrderInfo.Order };
            Adapter.SelectedOrder = deliveryOrderInfo.Order;

            // The trip is built from the typed trip number without a repository lookup. A blank
            // number gives null, which clears the trip.
            var orderTrip = deliveryOrderInfo.TripNumber.HasValue() ? new OrderTrip { TripNumber = deliveryOrderInfo.TripNumber } : null;

            SetOrderTrip(orderTrip, isManualOrder: true);
        }

        private void RestorePreviousTripAndOrder(DeliveryOrderInfo priorOrder)
        {
            if (priorOrder.Order.IsManuallyEntered)
            {
                SetManuallyEnteredOrder(priorOrder);
            }
            else
            {
                // Non-manual orders get their trip back from the repository. If the lookup gives
                // null, SetOrderTrip clears the trip.
                var orderTrip = orderRepository.GetOrderTripByOrderNumber(priorOrder.Order.OrderNumber);
                SetOrderTrip(orderTrip, false);
                SetOrder(priorOrder.Order, EntryMethod.Scanned);
                Adapter.SelectedOrder = priorOrder.Order;
            }

            UpdateInputs();
            Validate();
        }

        /// <summary>
        /// Also fills the adapter with the trip's orders. Only a trip with exactly one order is
        /// checked, since only then would an order be selected automatically. Zero or several
        /// orders return false with no prompt.
        /// </summary>
        private async Task<bool> HolderChangeCancelled(OrderTrip orderTrip)
        {
            var orders = orderRepository.GetOrdersByTripNumber(orderTrip.TripNumber);
            Adapter.Orders = orders;

            if (orders.Count != 1)
                return false;

            var order = orders.Single();

            return await HolderChangeCancelled(order);
        }

        private async Task<bool> HolderChangeCancelled(Order order)
        {
            // No prompt when the holder stays the same or no bulk tanks are recorded at the
            // current holder.
            if (HolderHasNotChanged(order) || Action.HasNoBulkTanksAt(Action.Holder?.MId))
                return false;

            var message =
                LocalizableStrings.DeliveryIncludesBulkTanksX0X1.FormatUsing(Action.Holder?.MId, order?.HolderStr);

            // Confirming removes the bulk tank assets and lets the change go ahead. Cancelling
            // falls through to restore the earlier selection.
            if (await Adapter.ConfirmAsync(LocalizableStrings.CustomerChangedTitle, message, LocalizableStrings.ButtonChangeCustomer, LocalizableStrings.ButtonCancel))
            {
                Action.RemoveBulkTankAssets();

                return false;
            }

            var selectedOrder = Action.Order ?? previousOrder;
            // With no order chosen before, the delivery stays without one and the tapped order is unchecked.
            if (selectedOrder == null)
            {
                Adapter.SelectedOrder = null;
                return true;
            }

            // Restores the order together with the holder and purchase order currently on the
            // action, so the manual path does not overwrite them with values from the order.
            RestorePreviousTripAndOrder(new DeliveryOrderInfo
            {
                Holder = Action.Holder,
                IsHolderKeyedIn = Action.KeyedInHolder,
                PurchaseOrderNumber = Action.GetActionData<string>(ActionDataType.PurchaseOrder),
                IsOrderNumberKeyedIn = !selectedOrder.IsManuallyEntered,
                Order = selectedOrder
            });

            return true;
        }

        /// <summary>
        /// Returns true when either side has no holder. For example, new HolderStr "A" with current
        /// MId "A" gives true, "B" gives false, and a null HolderStr gives true.
        /// </summary>
        private bool HolderHasNotChanged(Order newOrder)
        {
            var holderMId = newOrder?.HolderStr;

            if (holderMId != null && Action.Holder != null)
                return holderMId == Action.Holder?.MId;

            return true;
        }

        /// <summary>
        /// Stored orders (Id above zero) are judged by DocumentType. An ad-hoc order counts as a
        /// transfer when its HolderStr matches a location's delivery id.
        /// </summary>
        private bool IsBranchTransfer(Order order)
        {
            if (order == null) return false;
            if (order.Id > 0) return order.DocumentType == DocumentTypes.BranchTransfer;

            return locationRepository.LocationExistsWithDeliveryId(order.HolderStr);
        }

        protected override void Refresh()
        {
            base.Refresh();
            // Picks up a trip saved in the session since the screen was built, then redraws the
            // location and trip text.
            RefreshTripFromPreferences();
            UpdateInputs();
        }

        private void RefreshTripFromPreferences()
        {
            // The session trip is applied only when the action has neither a trip nor an order, so
            // a choice made on this screen is never overridden.
            if (preferencesManager.AuthenticationSession.OrderTrip != null 
                && Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip) == null
                && Action.Order == null
            )
                Action.SetActionData(ActionDataType.OrderTrip, preferencesManager.AuthenticationSession.OrderTrip);
        }

        private void UpdateInputs()
        {
            // Without an inventory location the method returns early, and the trip display text is
            // not updated either.
            if (preferencesManager.AuthenticationSession.InventoryLocation == null)
                return;

            var location = locationRepository.GetLocation(preferencesManager.AuthenticationSession.InventoryLocation.TId);
            Adapter.InventoryLocation = location?.Name;
            tripSearchRow.DisplayText = Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber;
        }

        /// <summary>
        /// A trip with exactly one order selects it. With zero or several, Action.Order is cleared,
        /// and the following Validate turns Continue off.
        /// </summary>
        private void LoadOrders(string tripNumber)
        {
            var orders = orderRepository.GetOrdersByTripNumber(tripNumber);
            Adapter.Orders = orders;

            if (orders.HasSingleItem())
            {
                var order = orders.Single();

                SetOrder(order, EntryMethod.Scanned);

                Adapter.SelectedOrder = order;
            }
            else
            {
                Action.Order = null;
            }
        }

        private void Validate()
        {
            // Continue is enabled only once an order is chosen.
            Adapter.CanContinue = Action.Order != null;
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // On the first pass previousOrder is null, so nothing is cleared and no prompt is
            // shown.
            if (previousOrder != null)
            {
                var clearOrderChanges = false;
                var clearReturns = false;

                // Moving from a delivery to a branch transfer while non-shipped (returned) assets
                // exist means the returns must go. The dialog chooses between removing all items
                // and removing only the returned ones.
                if (SwitchingFromDeliveryToBranchTransfer() && Action.AllAssets.Any(a => !a.IsShip))
                {
                    clearReturns = true;
                    clearOrderChanges = await Adapter.ConfirmAsync(LocalizableStrings.OrderChangedTitle, LocalizableStrings.OrderWithReturnsChangedToBranchTransferMessage, LocalizableStrings.RemoveAllItems, LocalizableStrings.RemoveReturnedItems);
                }
                else if (previousOrder.Id != Action.Order.Id && Action.HasAssetsOrHardGoods)
                {
                    clearOrderChanges = await Adapter.ConfirmAsync(LocalizableStrings.OrderChangedTitle, LocalizableStrings.OrderChangedMessage, LocalizableStrings.RemoveItems, LocalizableStrings.KeepItems);
                }

                if (clearOrderChanges)
                {
                    Action.ClearAssets();
                    Action.ClearNotScannedAssets();
                    Action.ClearHardGoods();
                    Action.ClearReasonCodes();
                    Action.ClearContainers();
                }
                else if(clearReturns)
                {
                    Action.RemoveReturnedAssets();
                    Action.RemoveReturnedNotScannedAssets();
                    Action.RemoveReturnedContainers();
                    Action.ClearReasonCodes();
                }
            }

            // Updated after the prompts, so the next comparison is against the order now being
            // continued with. Both answers let navigation proceed.
            previousOrder = Action.Order;

            return true;
        }

        private bool SwitchingFromDeliveryToBranchTransfer()
        {
            return previousOrder != null && 
                Action.Order != null && 
                previousOrder.DocumentType != DocumentTypes.BranchTransfer && 
                Action.Order.DocumentType == DocumentTypes.BranchTransfer;
        }

        protected override void BeforeNext()
        {
            // Dereferences the session's InventoryLocation, so a location is assumed to be set by
            // the time Next is pressed.
            var truck = truckRepository.GetTruck(preferencesManager.AuthenticationSession.InventoryLocation.TId);
            Action.SetActionData(ActionDataType.Truck, truck);
        }

        private async Task ManuallyEnterOrder()
        {
            // The modal opens prefilled from GetAdHocOrderInfo. A null result means the driver
            // backed out.
            var deliveryOrderInfo = await navigationProvider.ShowModalAsync<DeliveryOrderInfo>(Adapter, MobileViews.DeliveryEnterOrderInfo, null, GetAdHocOrderInfo());

            if (deliveryOrderInfo == null) return;

            if(!await HolderChangeCancelled(deliveryOrderInfo.Order))
                SetManuallyEnteredOrder(deliveryOrderInfo);
        }

        /// <summary>
        /// An ad-hoc order already chosen (Id below 1) prefills the form with its holder, PO and
        /// trip. Otherwise only the session trip number is passed, and with no session trip the
        /// form opens empty.
        /// </summary>
        private DeliveryOrderInfo GetAdHocOrderInfo()
        {
            if (Action.Order != null && Action.Order.Id < 1)
            {
                return new DeliveryOrderInfo
                {
                    Holder = Action.Holder,
                    IsHolderKeyedIn = Action.KeyedInHolder,
                    Order = Action.Order,
                    PurchaseOrderNumber = Action.GetActionData<string>(ActionDataType.PurchaseOrder),
                    TripNumber = Action.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber
                };
            }

            var authSession = preferencesManager.AuthenticationSession;

            if (authSession?.OrderTrip != null)
            {
                return new DeliveryOrderInfo
                {
                    TripNumber = authSession.OrderTrip.TripNumber
                };
            }

            return null;
        }

        private async Task Scan()
        {
            var options = new ScanItemsOptions
            {
                Title = LocalizableStrings.ScanAnItemPrompt,
                ItemTypes = new[] { ScanItemType.OrderTrip, ScanItemType.DeliveryNumber },
                Instructions = LocalizableStrings.ScanTripDeliveryNumberInstructions,
                NotifyUser = false
            };

            // Only the first scanned item is parsed; any further ones are ignored.
            List<ScannedItem> scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            if (scannedItems.None()) return;
            await ParseScan(scannedItems[0]);
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            var scannedItem = ScannedItem.FromHardwareScan(value);
            
            // Hardware scans that fail the spec show its error toast and a failure notification
            // without touching the selection.
            if (selectOrderItemSpec.IsSatisfiedBy(scannedItem))
            {
                await ParseScan(scannedItem);   
            }
            else
            {
                Adapter.ShowToast(selectOrderItemSpec.LocalizedErrorMessageFor(scannedItem));
                NotifyUser(false);
            }
        }

        private async Task ParseScan(ScannedItem scannedItem)
        {
            var valid = true;
            var result = scannedItem.CompoundResult;

            // SingleOrDefault throws if the compound result holds two entries of the same type.
            // The delivery number is applied first, and the trip only if that succeeded.
            var deliveryNumberResult = result?.SingleOrDefault(r => r.Type == ScanItemType.DeliveryNumber);
            if (deliveryNumberResult != null)
                valid = await SetOrderFromScan(deliveryNumberResult.Value);

            var tripResult = result?.SingleOrDefault(r => r.Type == ScanItemType.OrderTrip);
            if (tripResult != null && valid)
                valid = await SetTripFromScan(tripResult.Value);

            var unknownResult = result?.SingleOrDefault(r => r.Type == ScanItemType.UnknownItem);
            // With no unknown entry the outcome is signalled here. Otherwise HandleUnknownItem
            // does its own notifying.
            if(unknownResult == null)
                NotifyUser(valid);
            else
                await HandleUnknownItem(scannedItem);
        }

        /// <summary>
        /// Tests the raw tag value against the delivery-number and trip specs. No match shows an
        /// error, one match is applied directly, and two matches let the driver choose from a menu.
        /// </summary>
        private async Task HandleUnknownItem(ScannedItem scannedItem)
        {
            var optionTypes = new List<ScanItemType>();
            var options = new List<MenuOption>();
            var value = scannedItem.TagValueOrDefault();

            if (deliveryNumSpec.IsSatisfiedBy(scannedItem))
            {
                optionTypes.Add(ScanItemType.DeliveryNumber);
                options.Add(new MenuOption(LocalizableStrings.LabelDeliveryNumber, async () => await SetOrderFromScan(value)));
            }

            if (tripSpec.IsSatisfiedBy(scannedItem))
            {
                optionTypes.Add(ScanItemType.OrderTrip);
                options.Add(new MenuOption(LocalizableStrings.LabelTrip, async () => await SetTripFromScan(value)));
            }

            if (optionTypes.None())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnknownTruckTripOrDeliveryNumberTag, LocalizableStrings.UnknownTagTitle);
                NotifyUser(false);
            }
            else if (optionTypes.HasSingleItem())
            {
                var valid = false;

                switch (optionTypes.Single())
                {
                    case ScanItemType.DeliveryNumber:
                        valid = await SetOrderFromScan(value);
                        break;

                    case ScanItemType.OrderTrip:
                        valid = await SetTripFromScan(value);
                        break;
                }

                NotifyUser(valid);
            }
            else
            {
                // With two candidates NotifyUser is not called here. The chosen menu action
                // applies the value without a success or failure signal.
                Adapter.PlaySound(Sound.SelectionNeeded);
                Adapter.ShowMenu(LocalizableStrings.TagTypeTitle, options);
            }
        }

        private async Task<bool> SetTripFromScan(string tripNumber)
        {
            var trip = orderRepository.GetTripByTripNumber(tripNumber);

            if (trip == null)
            {
                Adapter.ShowToast(LocalizableStrings.TripNotFound.FormatUsing(tripNumber));

                return false;
            }

            // The holder check lists the trip's orders, and a cancel restores the previous
            // selection, so false is returned without applying the scanned trip.
            if (await HolderChangeCancelled(trip)) return false;

            // isManualOrder defaults to false, so the trip's orders are loaded and a lone order is
            // selected.
            SetOrderTrip(trip);

            return true;
        }

        private async Task<bool> SetOrderFromScan(string orderNumber)
        {
            var order = orderRepository.GetOrderByOrderNumber(orderNumber);

            if (order != null)
            {
                if (await HolderChangeCancelled(order)) return false;

                // Setting the order's trip loads that trip's orders and may auto-select one. The
                // list is then narrowed to the scanned order and SetOrder runs last, so the
                // scanned order wins.
                var trip = orderRepository.GetTripByTripNumber(order.TripNumber);

                SetOrderTrip(trip);

                Adapter.Orders = new List<Order> { order };
                Adapter.SelectedOrder = order;
                SetOrder(order, EntryMethod.Scanned);

                return true;
            }

            // An unknown delivery number leaves the current selection as it is and only shows a
            // toast.
            Adapter.ShowToast(LocalizableStrings.DeliveryNumberNotFound.FormatUsing(orderNumber));

            return false;
        }
    }
}
