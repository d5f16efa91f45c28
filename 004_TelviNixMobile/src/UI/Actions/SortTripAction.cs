using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Sorts (picks) the assets, not-scanned quantities and hard goods of a trip at the location. What
/// is picked lives on the server: every scan or quantity change is posted at once by the screen,
/// and the line items are rebuilt from the trip's orders and its picked items on every reload.
/// Saving closes the sort with one reason code per product code whose picked quantity differs
/// from the ordered one.
/// </summary>
public class SortTripAction : EnterAssetsAction, IActionWithTrip, IItemsNotMatchingAction, IHasLastKnownItemCount
{
    private const string TripStateKey = "SortTripAction_Trip";
    private const string ProductCodeReasonCodesStateKey = "SortTripAction_ProductCodeReasonCodes";
    private const string HardGoodReasonCodesStateKey = "SortTripAction_HardGoodReasonCodes";
    private const string HasNonMatchingLinesStateKey = "SortTripAction_HasNonMatchingLines";
    private const string IsHardGoodsPresentStateKey = "SortTripAction_IsHardGoodsPresent";
    private const string HasAssetWithFutureDeliveryStateKey = "SortTripAction_HasAssetWithFutureDelivery";
    private const string WasFutureAssetDeliveryWarningDisplayedStateKey = "SortTripAction_WasFutureAssetDeliveryWarningDisplayed";

    private readonly LocationsService locationsService;
    private readonly OrdersService ordersService;
    private readonly ProductCodeRepository productCodeRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly DeviceConfig deviceConfig;

    public SortTripAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        locationsService = IoC.Resolve<LocationsService>();
        ordersService = IoC.Resolve<OrdersService>();
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        // Only set when absent, so reason codes chosen before a crash survive the rebuild.
        InitializeIfNotSet(ProductCodeReasonCodesStateKey, new Dictionary<int, DifferenceReasonCode>());
        InitializeIfNotSet(HardGoodReasonCodesStateKey, new Dictionary<int, DifferenceReasonCode>());
    }

    #region Trip

    public Trip Trip
    {
        get => GetActionData<Trip>(TripStateKey);
        set => SetActionData(TripStateKey, value);
    }

    public string TripNumber => Trip?.TripNumber;

    /// <summary>
    /// The location the trip is sorted at: the working location, else the session default.
    /// </summary>
    private int LocationId => WorkingLocationId
        ?? IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId.Value;

    #endregion

    #region Flags kept in action data

    /// <summary>
    /// Set on every reload of the trip items; the review step is needed only when true.
    /// </summary>
    public bool HasNonMatchingLines
    {
        get => GetActionData<bool>(HasNonMatchingLinesStateKey);
        set => SetActionData(HasNonMatchingLinesStateKey, value);
    }

    /// <summary>
    /// True once a load of the trip items contained a hard-goods line.
    /// </summary>
    public bool IsHardGoodsPresent
    {
        get => GetActionData<bool>(IsHardGoodsPresentStateKey);
        private set => SetActionData(IsHardGoodsPresentStateKey, value);
    }

    /// <summary>
    /// True when the last load of the trip reported a picked asset that is already on a later
    /// delivery.
    /// </summary>
    public bool HasAssetWithFutureDelivery
    {
        get => GetActionData<bool>(HasAssetWithFutureDeliveryStateKey);
        private set => SetActionData(HasAssetWithFutureDeliveryStateKey, value);
    }

    /// <summary>
    /// Keeps the future-delivery warning to once per action.
    /// </summary>
    public bool WasFutureAssetDeliveryWarningDisplayed
    {
        get => GetActionData<bool>(WasFutureAssetDeliveryWarningDisplayedStateKey);
        set => SetActionData(WasFutureAssetDeliveryWarningDisplayedStateKey, value);
    }

    #endregion

    #region Reason codes

    /// <summary>
    /// Both dictionaries come straight from the action data, so changes made through them are the
    /// stored state.
    /// </summary>
    public Dictionary<int, DifferenceReasonCode> ProductCodeReasonCodes => GetActionData<Dictionary<int, DifferenceReasonCode>>(ProductCodeReasonCodesStateKey);

    public Dictionary<int, DifferenceReasonCode> HardGoodReasonCodes => GetActionData<Dictionary<int, DifferenceReasonCode>>(HardGoodReasonCodesStateKey);

    /// <summary>
    /// One reason per product code; a later call replaces the earlier one.
    /// </summary>
    public void AddReasonCode(ProductCode productCode, DifferenceReasonCode reasonCode)
    {
        ProductCodeReasonCodes[productCode.Id] = reasonCode;
    }

    public void AddReasonCode(HardGoodProductCode hardGoodProductCode, DifferenceReasonCode reasonCode)
    {
        HardGoodReasonCodes[hardGoodProductCode.Id] = reasonCode;
    }

    public DifferenceReasonCode GetReasonCode(ProductCode productCode)
    {
        return productCode != null && ProductCodeReasonCodes.TryGetValue(productCode.Id, out var reasonCode) ? reasonCode : null;
    }

    public DifferenceReasonCode GetReasonCode(HardGoodProductCode hardGoodProductCode)
    {
        return hardGoodProductCode != null && HardGoodReasonCodes.TryGetValue(hardGoodProductCode.Id, out var reasonCode) ? reasonCode : null;
    }

    public void ClearReasonCodes()
    {
        ProductCodeReasonCodes.Clear();
        HardGoodReasonCodes.Clear();
    }

    #endregion

    #region Trip items

    /// <summary>
    /// Builds the line items of the trip from the orders on it (the ordered quantities) and from
    /// what is already picked (assets, not-scanned quantities and hard goods). With grouping by
    /// product code there is one line per product code; with grouping by order there is one line
    /// per order and product code, picked quantities filling the orders in turn and any surplus
    /// going to a line that is on no order. With hard goods split, hard-goods lines are listed
    /// after the asset lines instead of mixed with them by name. Returns null, after a toast, when
    /// either request fails.
    /// </summary>
    public async Task<List<LoadLineItem>> GetTripItems(IActionAdapter adapter, SortTripGroupingMode groupingMode, SortTripSplitHardGoodsMode splitHardGoodsMode)
    {
        if (TripNumber.DoesNotHaveValue())
            return null;

        var ordersResponse = await ordersService.GetOrdersForTrip(TripNumber, includeAssetLineItems: true, includeHardGoods: true, includeReservations: false);
        if (ordersResponse.IsInvalid)
        {
            adapter?.ShowToast(ordersResponse.ServerErrorOr(LocalizableStrings.UnableToRetrieveOrders));
            return null;
        }

        var tripDetailsResponse = await locationsService.GetTripDetails(LocationId, TripNumber, groupingMode);
        if (tripDetailsResponse.IsInvalid)
        {
            adapter?.ShowToast(tripDetailsResponse.ServerErrorOr(LocalizableStrings.UnableToRetrieveOrderDetails));
            return null;
        }

        var orders = ordersResponse.Data?.ToList() ?? new List<TripOrderInfo>();
        var tripDetails = tripDetailsResponse.Data ?? new TripDetails();

        var byOrder = groupingMode == SortTripGroupingMode.ByOrder;
        var lineItems = CreateOrderedLineItems(orders, byOrder);

        foreach (var asset in tripDetails.Assets ?? new List<TripDetailsAsset>())
            AddPickedAsset(lineItems, asset);

        foreach (var notScanned in tripDetails.NotScannedAssets ?? new List<TripDetailsItemWithQuantity>())
            AddPickedNotScanned(lineItems, notScanned);

        foreach (var hardGood in tripDetails.HardGoods ?? new List<TripDetailsHardGoodItemWithQuantity>())
            AddPickedHardGood(lineItems, hardGood);

        HasAssetWithFutureDelivery = tripDetails.Assets?.Any(a => a.FutureDeliveryData != null) ?? false;
        IsHardGoodsPresent = IsHardGoodsPresent || lineItems.Any(l => l.IsHardGoodsLineItem);

        var splitHardGoods = splitHardGoodsMode == SortTripSplitHardGoodsMode.HardGoodsSplit;

        // Orders keep the sequence the server gave them; the not-on-order lines come last.
        var orderSequence = orders.Select(o => o.OrderNumber).Where(n => n.HasValue()).Distinct().ToList();

        return lineItems
            .OrderBy(l => !byOrder ? 0 : l.OrderNumber.DoesNotHaveValue() ? int.MaxValue : orderSequence.IndexOf(l.OrderNumber))
            .ThenBy(l => splitHardGoods && l.IsHardGoodsLineItem ? 1 : 0)
            .ThenBy(l => l.DisplayName)
            .ToList();
    }

    /// <summary>
    /// The lines whose picked quantity differs from the ordered one. A list already loaded can be
    /// passed to avoid fetching the trip again; a failed fetch gives null.
    /// </summary>
    public async Task<IEnumerable<LoadLineItem>> GetNonMatchingLines(IActionAdapter adapter, SortTripGroupingMode groupingMode,
        SortTripSplitHardGoodsMode splitHardGoodsMode, List<LoadLineItem> cachedItems = null)
    {
        var items = cachedItems ?? await GetTripItems(adapter, groupingMode, splitHardGoodsMode);
        return items?.Where(l => l.OrderedQuantity != l.ActualQuantity).ToList();
    }

    private List<LoadLineItem> CreateOrderedLineItems(List<TripOrderInfo> orders, bool byOrder)
    {
        var lineItems = new List<LoadLineItem>();

        foreach (var order in orders)
        {
            var orderNumber = byOrder ? order.OrderNumber : null;
            var deliverToName = byOrder ? order.HolderName.ValueOr(order.DestLocationName) : null;

            foreach (var orderLine in order.LineItems ?? new List<TripOrderLineItem>())
            {
                if (orderLine.ProductCode != null)
                {
                    var productCode = productCodeRepository.Get(orderLine.ProductCode.Id) ?? orderLine.ProductCode;
                    var lineItem = lineItems.FirstOrDefault(l => l.IsAssetLineItem && l.ProductCode.Id == productCode.Id && l.OrderNumber == orderNumber);
                    if (lineItem == null)
                    {
                        lineItem = new LoadLineItem { ProductCode = productCode, OrderNumber = orderNumber, DeliverToName = deliverToName, IsShip = true };
                        lineItems.Add(lineItem);
                    }

                    lineItem.OrderedAssetQuantity += orderLine.OrderedAssetShipQuantity;
                }
                else if (orderLine.HardGoodProductCode != null)
                {
                    var hardGoodProductCode = hardGoodProductCodeRepository.Get(orderLine.HardGoodProductCode.Id) ?? orderLine.HardGoodProductCode;
                    var lineItem = lineItems.FirstOrDefault(l => l.IsHardGoodsLineItem && l.HardGoodProductCode.Id == hardGoodProductCode.Id && l.OrderNumber == orderNumber);
                    if (lineItem == null)
                    {
                        lineItem = new LoadLineItem { HardGoodProductCode = hardGoodProductCode, OrderNumber = orderNumber, DeliverToName = deliverToName, IsShip = true };
                        lineItems.Add(lineItem);
                    }

                    lineItem.OrderedHardGoodQuantity += orderLine.OrderedHardGoodShipQuantity;
                }
            }
        }

        return lineItems;
    }

    /// <summary>
    /// An asset counts on a line with its own product code. When empty product code switching is
    /// skipped, it also counts on the line of its full code (the asset's code is that line's empty
    /// code) or of its empty code.
    /// </summary>
    private bool AssetMatchesLine(int productCodeId, LoadLineItem lineItem)
    {
        if (!lineItem.IsAssetLineItem)
            return false;

        if (lineItem.ProductCode.Id == productCodeId)
            return true;

        if (!deviceConfig.SkipAssetEmptyProductCodeSwitching)
            return false;

        if (lineItem.ProductCode.EmptyProductCodeId == productCodeId)
            return true;

        var emptyProductCodeId = productCodeRepository.Get(productCodeId)?.EmptyProductCodeId;
        return emptyProductCodeId.HasValue && lineItem.ProductCode.Id == emptyProductCodeId.Value;
    }

    /// <summary>
    /// The first matching line that still has room; else the line of the product code that is on
    /// no order, created when needed.
    /// </summary>
    private LoadLineItem GetAssetLineFor(List<LoadLineItem> lineItems, int productCodeId, string productCodeName)
    {
        var matching = lineItems.Where(l => AssetMatchesLine(productCodeId, l)).ToList();

        // With grouping by product code every line is on no order, so a new line is made only for
        // a product code that was not ordered at all.
        var lineItem = matching.FirstOrDefault(l => l.ActualQuantity < l.OrderedQuantity)
            ?? matching.FirstOrDefault(l => l.OrderNumber.DoesNotHaveValue());

        if (lineItem == null)
        {
            lineItem = new LoadLineItem { ProductCode = GetProductCode(productCodeId, productCodeName), IsShip = true };
            lineItems.Add(lineItem);
        }

        return lineItem;
    }

    private LoadLineItem GetHardGoodLineFor(List<LoadLineItem> lineItems, int hardGoodProductCodeId, string name)
    {
        var matching = lineItems.Where(l => l.IsHardGoodsLineItem && l.HardGoodProductCode.Id == hardGoodProductCodeId).ToList();

        var lineItem = matching.FirstOrDefault(l => l.ActualQuantity < l.OrderedQuantity)
            ?? matching.FirstOrDefault(l => l.OrderNumber.DoesNotHaveValue());

        if (lineItem == null)
        {
            lineItem = new LoadLineItem { HardGoodProductCode = GetHardGoodProductCode(hardGoodProductCodeId, name), IsShip = true };
            lineItems.Add(lineItem);
        }

        return lineItem;
    }

    private void AddPickedAsset(List<LoadLineItem> lineItems, TripDetailsAsset asset)
    {
        var lineItem = GetAssetLineFor(lineItems, asset.ProductCodeTId, asset.ProductCodeName);

        lineItem.SerializedAssetQuantity++;
        lineItem.ProductCodeStatus = asset.ProductCodeStatus;
        lineItem.IsSortTripDoneInExternalSystem |= asset.IsSortTripDoneInExternalSystem;
        lineItem.Assets.Add(new AssetEntry
        {
            SerialNumber = asset.SerialNumber,
            Tag = asset.Tag.HasValue() ? new Tag { Value = asset.Tag } : null,
            ProductCode = lineItem.ProductCode
        });
    }

    /// <summary>
    /// The quantity is spread over the matching lines, filling each up to its ordered quantity,
    /// lot by lot; what is left goes to the line that is on no order.
    /// </summary>
    private void AddPickedNotScanned(List<LoadLineItem> lineItems, TripDetailsItemWithQuantity item)
    {
        var lots = item.LotNumbers.HasItems()
            ? item.LotNumbers.Select(l => (l.LotNumber, l.Quantity)).ToList()
            : new List<(string LotNumber, int Quantity)> { (null, item.Quantity) };

        // Lot quantities that do not add up to the item quantity leave the rest without a lot.
        var lotTotal = item.LotNumbers.HasItems() ? item.LotNumbers.Sum(l => l.Quantity) : item.Quantity;
        if (lotTotal < item.Quantity)
            lots.Add((null, item.Quantity - lotTotal));

        foreach (var (lotNumber, quantity) in lots)
        {
            var remaining = quantity;
            while (remaining > 0)
            {
                var lineItem = GetAssetLineFor(lineItems, item.ProductCodeTId, item.ProductCodeName);
                var room = lineItem.OrderNumber.HasValue() ? (int)Math.Max(0, lineItem.OrderedQuantity - lineItem.ActualQuantity) : remaining;
                var added = room > 0 ? Math.Min(room, remaining) : remaining;

                lineItem.NonSerializedAssetQuantity += added;
                lineItem.IsSortTripDoneInExternalSystem |= item.IsSortTripDoneInExternalSystem;

                if (lotNumber.HasValue())
                {
                    lineItem.AssetLotNumbers ??= new List<LotNumberWithQuantity>();
                    lineItem.AssetLotNumbers.Add(new LotNumberWithQuantity { LotNumber = lotNumber, Quantity = added });
                }

                remaining -= added;
            }
        }
    }

    private void AddPickedHardGood(List<LoadLineItem> lineItems, TripDetailsHardGoodItemWithQuantity item)
    {
        var lots = item.LotNumbers.HasItems()
            ? item.LotNumbers.Select(l => (l.LotNumber, l.Quantity)).ToList()
            : new List<(string LotNumber, decimal Quantity)> { (null, item.Quantity) };

        var lotTotal = item.LotNumbers.HasItems() ? item.LotNumbers.Sum(l => l.Quantity) : item.Quantity;
        if (lotTotal < item.Quantity)
            lots.Add((null, item.Quantity - lotTotal));

        foreach (var (lotNumber, quantity) in lots)
        {
            var remaining = quantity;
            while (remaining > 0)
            {
                var lineItem = GetHardGoodLineFor(lineItems, item.ProductCodeTId, item.ProductCodeName);
                var room = lineItem.OrderNumber.HasValue() ? Math.Max(0, lineItem.OrderedQuantity - lineItem.ActualQuantity) : remaining;
                var added = room > 0 ? Math.Min(room, remaining) : remaining;

                lineItem.NonSerializedHardGoodQuantity += added;

                if (lotNumber.HasValue())
                {
                    lineItem.HardGoodLotNumbers ??= new List<LotNumberWithDecimalQuantity>();
                    lineItem.HardGoodLotNumbers.Add(new LotNumberWithDecimalQuantity { LotNumber = lotNumber, Quantity = added });
                }

                remaining -= added;
            }
        }
    }

    /// <summary>
    /// A code missing from the local repository is built from the trip's id and name so the line
    /// still shows.
    /// </summary>
    private ProductCode GetProductCode(int productCodeId, string productCodeName)
    {
        return productCodeRepository.Get(productCodeId) ?? new ProductCode { Id = productCodeId, Name = productCodeName };
    }

    private HardGoodProductCode GetHardGoodProductCode(int hardGoodProductCodeId, string name)
    {
        return hardGoodProductCodeRepository.Get(hardGoodProductCodeId) ?? new HardGoodProductCode { Id = hardGoodProductCodeId, Name = name };
    }

    #endregion

    #region Workflow

    /// <summary>
    /// The sort screen has its own controller; these options serve the generic parts (header and
    /// lookups), which pick each scanned asset onto the trip.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
    {
        Rows = new[]
        {
            new ViewModels.LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelTrip,
                Value = action => (action as SortTripAction)?.TripNumber
            }
        },
        ScanOptions = new AssetsEntryOptions
        {
            LookupType = LookupTypes.PickAssetForSortTrip,
            PreferredKeyInMode = KeyInMode.BarcodeOnly
        }
    };

    /// <summary>
    /// A transfer (to truck loading) carries the trip that was sorted.
    /// </summary>
    public override TransferActionRequest GetTransferActionRequest()
    {
        var request = base.GetTransferActionRequest();
        request.Trip = Trip;
        return request;
    }

    /// <summary>
    /// Closes the sort of the trip at the working location with the reason codes chosen for the
    /// lines that do not match.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await locationsService.CreateSortTripRecord(this, LocationId);
    }

    #endregion
}
