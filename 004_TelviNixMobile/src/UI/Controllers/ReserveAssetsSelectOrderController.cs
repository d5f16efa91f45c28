/*
 * Drives the step of the reserve-assets flow where the user picks a branch location, then a trip,
 * then one order. The location and trip rows are searchable components; picking a location resets
 * the trip and order, and picking a trip resets the order. Either change reloads the orders and
 * recomputes whether the user may continue. Loaded orders are kept in currentOrders, and
 * ModifiedTripOrders entries less than an hour old overlay reserved counts onto their line items.
 * On Next, the chosen order's reserved assets replace the assets in the action, taken from that
 * local record if present, otherwise from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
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
  public class ReserveAssetsSelectOrderController : BaseActionController<IReserveAssetsSelectOrderAdapter, ReserveAssetsAction, ReserveAssetsSelectOrderController>
  {
    public ReserveAssetsSelectOrderController(
      IReserveAssetsSelectOrderAdapter adapter)
      : base(adapter)
    {
      // Services are resolved from the container once, and the device configuration is read only
      // here, so later configuration changes are not seen by this controller.
      ordersService = IoC.Resolve<OrdersService>();
      preferencesManager = IoC.Resolve<IPreferencesManager>();
      locationRepository = IoC.Resolve<LocationRepository>();
      assetsService = IoC.Resolve<AssetsService>();
      deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
      navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected override async Task InitializeAsync()
    {
      await base.InitializeAsync();

      // With no location carried in the action, the default location of the authenticated session
      // is used.
      if (Action.SelectedLocation == null)
      {
        Action.SelectedLocation = locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId);
      }

      if (deviceConfig.ReserveOrderShowLineItems)
      {
        // The line-item callback is installed only when configured; it reads currentOrders, so it
        // yields null until orders have been loaded.
        Adapter.GetOrderDetails = order => GetLineItems(order.Id)?.ToList();
      }

      Adapter.OpenNotesScreen = OpenNotesScreen;

      Adapter.AutoExpandOrderItems = deviceConfig.ReserveOrderAutoExpandOrderItems;

      SetupLocationSearch();

      SetupTripSearch();

      Adapter.OrderSelected = OnOrderSelected;

      // Orders are fetched at start only when a trip is already set in the action; otherwise the
      // list stays empty until a trip is chosen.
      if (Action.TripNumber.HasValue())
      {
        await RefreshOrdersAsync();
      }

      Validate();
    }

    protected override async Task RefreshAsync()
    {
      await base.RefreshAsync();

      await RefreshOrdersAsync();
    }

    protected override async Task<bool> ValidateNextAsync()
    {
      if (Action.OrderNumber.HasValue())
      {
        // Assets are cleared before loading so repeated Next calls do not add duplicates; if
        // loading fails they stay cleared and returning false keeps the user on this step.
        Action.ClearAssets();

        var (isSuccess, reservedAssets) = await GetReservedAssetsForOrder(Action.OrderNumber);
        if (!isSuccess)
          return false;

        // Reserved assets are added in TrackNum order, each converted to an AssetEntry.
        reservedAssets.OrderBy(ra => ra.TrackNum).Select(MapAssetEntryFrom).Each(ra => Action.AddAsset(ra));
      }

      return true;
    }

    private async Task OpenNotesScreen(string label, string notes)
    {
      await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.OrderNotes, null, new OrderNotes { Label = label, Notes = notes }, false);
    }

    private async Task<(bool, List<ReservedAssetResult>)> GetReservedAssetsForOrder(string orderNumber)
    {
      // An entry for this order in ModifiedTripOrders takes precedence over the server, with no
      // age check here, unlike the one-hour window used when refreshing orders.
      var reservedAssets = Action.ModifiedTripOrders?.FirstOrDefault(a => a.OrderNumber == orderNumber)?.ReservedAssets;
      if (reservedAssets != null)
        return (true, reservedAssets);

      var reservedAssetResult = await assetsService.GetReservedAssetsForOrder(Action.OrderNumber);

      // On failure the server's message is shown if it gave one, otherwise a generic message; the
      // result is false with an empty list.
      if (reservedAssetResult.IsInvalid)
      {
        await Adapter.ShowErrorMessageAsync(
          reservedAssetResult.ServerErrorOr(LocalizableStrings.UnableToAddReservedAssetsGenericError),
          LocalizableStrings.UnableToAddReservedAssetsTitle
        );
        return (false, new List<ReservedAssetResult>());
      }

      return (true, reservedAssetResult.Data);
    }

    private IEnumerable<OrderLineItem> GetLineItems(int orderId)
    {
      // Returns null when the order is not among the loaded orders or has no line items.
      var order = currentOrders?.FirstOrDefault(o => o.Id == orderId);

      if (order == null)
        return null;

      return order.LineItems?.Cast<OrderLineItem>().ToList();
    }

    private AssetEntry MapAssetEntryFrom(ReservedAssetResult reservedAsset)
    {
      // Each asset is recorded as scanned with the current UTC time; the reserved asset's CrossRef
      // becomes the serial number and TrackNum the tag value.
      return new AssetEntry
      {
        AssetId = reservedAsset.AssetId,
        SerialNumber = reservedAsset.CrossRef,
        Tag = new Tag { Value = reservedAsset.TrackNum, EntryMethod = EntryMethod.Scanned },
        EnteredAt = DateTime.UtcNow,
        ProductCode = new ProductCode
        {
          Id = reservedAsset.ProductCodeId,
          Name = reservedAsset.ProductCodeName,
          Description = reservedAsset.ProductCodeDescription,
        }
      };
    }

    private void SetupLocationSearch()
    {
      var searchOptions = SearchOptions.BranchLocations(false);

      var withLocationConfig = new SearchableRowConfig<Location>
      {
        SelectedActionAsync = OnLocationSelectedAsync
      };

      locationSearchRow = new SearchableRowComponentController<Location>(Adapter.LocationSearch, Adapter, searchOptions, withLocationConfig);
      locationSearchRow.Initialize();
      // Shows the location already in the action, or nothing if it is null.
      locationSearchRow.DisplayText = Action.SelectedLocation?.Name;
    }

    private void SetupTripSearch()
    {
      // Trips are found by online lookup, and scans are treated as trip scans.
      var searchOptions = new SearchOptions
      {
        SearchType = SearchType.OnlineLookup,
        OnlineLookupType = OnlineLookupType.GetTripsForReserveAction,
        OverrideScanItemType = ScanItemType.Trip,
        Label = LocalizableStrings.LabelTrip,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
        NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage
      };

      var withTripConfig = new SearchableRowConfig<string>
      {
        SelectedActionAsync = OnTripSelectedAsync
      };

      tripSearchRow = new SearchableRowComponentController<string>(Adapter.TripSearch, Adapter, searchOptions, withTripConfig);
      tripSearchRow.Initialize();

      // Restores the previously chosen trip text into the row.
      if (Action.TripNumber.HasValue())
      {
        tripSearchRow.DisplayText = Action.TripNumber;
      }
    }

    private void Validate()
    {
      // Continue is allowed only when both the order id and the order number are set.
      Adapter.CanContinue = Action.OrderId != null && Action.OrderNumber.HasValue();
    }

    private async Task OnLocationSelectedAsync(Location location, bool keyedIn)
    {
      // Choosing the same location again, compared by TId, does nothing; this also covers null to
      // null.
      if (Action.SelectedLocation?.TId == location?.TId)
        return;

      Action.SelectedLocation = location;

      // A new location invalidates the trip and order; with TripNumber now null, the refresh below
      // loads nothing and leaves an empty order list.
      Action.TripNumber = null;

      SetOrder(null);

      tripSearchRow.Initialize();

      // The trip row is enabled only when a location is set.
      EnableDisableTrip();

      await RefreshOrdersAsync();

      Validate();

      //save crash recovery
      SaveCrashRecovery(null);
    }

    private async Task OnTripSelectedAsync(string tripNumber, bool keyedIn)
    {
      if (Action.TripNumber == tripNumber)
        return;

      Action.TripNumber = tripNumber;

      SetOrder(null);

      // Validating before the reload turns Continue off while the new trip's orders are fetched
      // and the list is emptied.
      Validate();

      ResetOrderList();

      await RefreshOrdersAsync();

      Validate();

      //save crash recovery
      SaveCrashRecovery(null);
    }

    private void OnOrderSelected(Order order)
    {
      // Reselecting the current order is ignored; when no order is selected yet, any selection
      // goes through.
      if (Action.OrderId != null && Action.OrderId == order?.Id)
        return;

      SetOrder(order);

      Validate();

      //save crash recovery
      SaveCrashRecovery(null);
    }

    private void SetOrder(Order order)
    {
      // The order is looked up again by order number in currentOrders; if it is not there, every
      // order field in the action is cleared.
      var selectedOrder = order == null ? null : currentOrders.FirstOrDefault(tor => tor.OrderNumber == order.OrderNumber);

      Action.OrderId = selectedOrder?.Id;
      Action.OrderNumber = selectedOrder?.OrderNumber;
      Action.OrderDeliveryCount = selectedOrder?.OrderQuantity;
      // Keeps the product code ids of the asset line items only.
      Action.OrderProductCodeIds = selectedOrder?.LineItems.Where(li => li.IsAssetLineItem).Select(li => li.ProductCode.Id).ToList();
    }

    private void EnableDisableTrip()
    {
      tripSearchRow.Disabled = Action.SelectedLocation == null;
    }

    private void ResetOrderList()
    {
      currentOrders = new List<TripOrderInfo>();
      Adapter.Orders = currentOrders;
    }

    private async Task RefreshOrdersAsync()
    {
      // The whole load, the overlay and the list update run under the progress indicator.
      await Adapter.ShowProgressIndicatorFor(async () =>
      {
        ApiResponse<IEnumerable<TripOrderInfo>> ordersResponse = null;

        var includeLineItems = deviceConfig.ReserveOrderShowLineItems;

        if (Action.TripNumber.HasValue())
        {
          // The all-trips choice loads the location's orders for the current UTC day, passing
          // midnight of that day as both bounds.
          if (Action.TripNumber == AllTrips)
          {
            var currentDate = DateTime.UtcNow;
            var today = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day);
            ordersResponse = await ordersService.GetOrdersForLocation(Action.SelectedLocation.TId, today, today, includeLineItems, includeLineItems);
          }
          else
          {
            ordersResponse = await ordersService.GetOrdersForTrip(Action.TripNumber, includeLineItems, includeLineItems, includeReservations: false);
          }

          // A toast is shown for a failed request or an empty result; when no trip is set, nothing
          // is requested and no toast appears.
          if (ordersResponse.IsInvalid)
            Adapter.ShowToast(LocalizableStrings.ErrorFetchingOrdersMessage);
          else if (!ordersResponse.Data.Any())
            Adapter.ShowToast(LocalizableStrings.NoOrderFoundMessage);
        }

        // With no trip or a failed request, the list becomes empty rather than keeping the
        // previous orders.
        currentOrders = ordersResponse == null || ordersResponse.IsInvalid
                  ? new List<TripOrderInfo>()
                  : ordersResponse.Data.ToList();

        currentOrders.ForEach(orderInfo => orderInfo.IsReserveForOrder = true);

        foreach (var order in Action.ModifiedTripOrders ?? new List<ModifiedTripOrder>())
        {
          // Only entries whose TimeStamp lies within the last hour are applied.
          if (!(order.TimeStamp.AddHours(1) < DateTimeOffset.Now))
          {
            var reservedAssets = order.ReservedAssets;
            var reservedOrderNumber = order.OrderNumber;
            var currentOrder = currentOrders.FirstOrDefault(o => o.OrderNumber == reservedOrderNumber);
            if (reservedOrderNumber.HasValue() && currentOrder != null)
            {
              // Counts reserved assets per product code id. Example: 5 reserved for a code on two
              // line items that each ship 2. The first item gets min(5,2)=2, plus the surplus
              // 5-4=1, so 3, leaving 2. The second item gets 2, leaving 0.
              var reservedAssetsByProductCode = reservedAssets.GroupBy(pc => pc.ProductCodeId)
                                .ToDictionary(pc => pc.Key, pc => pc.Count());

              currentOrder.LineItems?.ForEach(li =>
              {
                if (li.ProductCode == null || !reservedAssetsByProductCode.ContainsKey(li.ProductCode.Id))
                {
                  // Line items with no product code, or with no reservations for it, show zero
                  // reserved.
                  li.ReservedQuantity = 0;
                }
                else
                {
                  var reserved = reservedAssetsByProductCode[li.ProductCode.Id];
                  li.ReservedQuantity = reserved <= li.OrderedAssetShipQuantity ? reserved : li.OrderedAssetShipQuantity;
                  var maxReserve = currentOrder.LineItems.Where(oli => li.ProductCode.Id == oli.ProductCode?.Id).Sum(l => l.OrderedAssetShipQuantity);
                  var extraReserved = reserved > maxReserve ? reserved - maxReserve : 0;
                  li.ReservedQuantity += extraReserved;
                  reservedAssetsByProductCode[li.ProductCode.Id] = reservedAssetsByProductCode[li.ProductCode.Id] - li.ReservedQuantity;
                }
              });
            }
          }
        }
        // The list is published only after the reserved counts are applied.
        Adapter.Orders = currentOrders;

        // Re-highlights the order already chosen in the action, if any.
        if (Action.OrderNumber.HasValue())
        {
          Adapter.SelectedOrderNumber = Action.OrderNumber;
        }
      });
    }

    /// <summary>
    /// Sentinel trip value offered for choosing all trips; RefreshOrdersAsync compares the trip
    /// number to it to load location orders instead of a trip.
    /// </summary>
    public static string AllTrips = $"__TA_AllTrips__{LocalizableStrings.AllTrips}";
    private SearchableRowComponentController<Location> locationSearchRow;
    private SearchableRowComponentController<string> tripSearchRow;
    private readonly IPreferencesManager preferencesManager;
    private readonly LocationRepository locationRepository;
    private readonly OrdersService ordersService;
    private readonly AssetsService assetsService;
    private readonly DeviceConfig deviceConfig;
    private readonly INavigationProvider navigationProvider;
    /// <summary>
    /// Null until the first refresh or reset; GetLineItems and SetOrder resolve orders against it.
    /// </summary>
    private List<TripOrderInfo> currentOrders;
  }
}
