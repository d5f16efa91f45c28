/*
 * Abstract base for branch-transfer actions that keeps the chosen order, a "has non-matching
 * lines" flag and two reason-code maps in the action-data store under the string keys below, and
 * resolves its repositories and matching service through IoC in the constructor. GetLineItems
 * attaches the action's scanned assets, not-scanned assets and hard goods to the order's line
 * items and returns them sorted, while ConvertLineItems turns API order result lines into
 * OrderLineItem objects with looked-up product codes and owner flags. Subclasses supply how trips,
 * orders and order items are fetched.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Actions;

public abstract class BaseBranchTransferAction
    : PersistedAction, ISelectTripOrderAction<Order>, IItemsNotMatchingAction
{
    private const string OrderStateKey = "BaseBranchTransferAction_Order";
    private const string ProductCodeReasonCodesStateKey = "BaseBranchTransferAction_ProductCodeReasonCodes";
    private const string HardGoodReasonCodesStateKey = "BaseBranchTransferAction_HardGoodReasonCodes";
    private const string HasNonMatchingLinesStateKey = "BaseBranchTransferAction_HasNonMatchingLines";

    private readonly ProductCodeRepository productCodeRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly DeliveryLineItemMatchingService lineItemMatchingService;
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;

    private readonly DeviceConfig deviceConfig;

    protected BaseBranchTransferAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
        lineItemMatchingService = IoC.Resolve<DeliveryLineItemMatchingService>();
        orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        // Seeds both reason-code maps; the ProductCodeReasonCodes and HardGoodReasonCodes getters,
        // AddReasonCode and ClearReasonCodes all dereference the stored dictionary directly.
        InitializeIfNotSet(ProductCodeReasonCodesStateKey, new Dictionary<int, DifferenceReasonCode>());
        InitializeIfNotSet(HardGoodReasonCodesStateKey, new Dictionary<int, DifferenceReasonCode>());
    }

    public abstract Task<List<Order>> GetOrdersForTripNumber(IActionAdapter adapter, string tripNumber);

    public abstract Task<ApiResponse<IEnumerable<Trip>>> GetTrips(int locationId);

    public abstract string LocationLabel { get; }

    public IEnumerable<OrderLineItem> GetLineItems(Order order)
    {
        // A null order yields an empty sequence, so no matching is attempted.
        if (order == null)
            return Enumerable.Empty<OrderLineItem>();

        // Only an OrderWithLineItems carries lines; any other Order gives an empty list, so the
        // matching calls below run on nothing and the result is empty.
        var orderItem = (order as OrderWithLineItems)?.LineItems ?? new List<OrderLineItem>();

        // Materialises the asset sequences into lists before handing them to the matching service.
        var assets = Assets.ToList();
        var notScannedAssets = NotScannedAssets.ToList();
        // Matching uses the real product code, not the display one, and passes the device setting
        // for empty product-code switching.
        lineItemMatchingService.RelateAssetsToLineItems(orderItem, assets, notScannedAssets, useDisplayProductCodeForMatching: false, deviceConfig.SkipAssetEmptyProductCodeSwitching);

        var hardGoods = HardGoods.ToList();
        lineItemMatchingService.RelateHardGoodsToLineItems(orderItem, hardGoods);

        return orderItem.OrderBy(i => i.Completed).ThenBy(i => i.LineNumber).ThenBy(i => i.DisplayName);
    }

    public Order Order
    {
        get => GetActionData<Order>(OrderStateKey);
        set => SetActionData(OrderStateKey, value);
    }

    /// <summary>
    /// With no order, Order?.Id is null and the comparison is false.
    /// </summary>
    public bool HasPlannedOrder => Order?.Id > 0;

    public bool HasNonMatchingLines
    {
        get => GetActionData<bool>(HasNonMatchingLinesStateKey);
        set => SetActionData(HasNonMatchingLinesStateKey, value);
    }

    public Dictionary<int, DifferenceReasonCode> ProductCodeReasonCodes => GetActionData<Dictionary<int, DifferenceReasonCode>>(ProductCodeReasonCodesStateKey);

    public Dictionary<int, DifferenceReasonCode> HardGoodReasonCodes => GetActionData<Dictionary<int, DifferenceReasonCode>>(HardGoodReasonCodesStateKey);

    public override bool CanNavigateTo(WorkflowStep step)
    {
        // The items-not-matching step is reachable only when the base rules allow it and
        // HasNonMatchingLines has been set.
        if (ViewOrReferenceViewIs(step, MobileViews.BranchTransferItemsNotMatching))
            return base.CanNavigateTo(step) && HasNonMatchingLines;

        return base.CanNavigateTo(step);
    }

    public async Task<IEnumerable<LoadLineItem>> GetNonMatchingLines(IActionAdapter adapter, List<LoadLineItem> cachedItems = null)
    {
        // Passing cachedItems skips the adapter call; if GetOrderItems returns null, the method
        // returns null rather than an empty sequence.
        var items = cachedItems ?? await GetOrderItems(adapter);
        // A line is non-matching when ordered and actual quantities differ, e.g. ordered 5 and
        // actual 3.
        return items?.Where(l => l.OrderedQuantity != l.ActualQuantity);
    }

    protected ProductCode GetProductCode(int productCodeId, string productCodeName)
    {
        // When the repository has no entry, a placeholder carrying the given id and name is
        // returned instead of null.
        var productCode = productCodeRepository.Get(productCodeId);

        if (productCode == null)
        {
            productCode = new ProductCode
            {
                Id = productCodeId,
                Name = productCodeName
            };
        }

        return productCode;
    }

    protected HardGoodProductCode GetHardGoodProductCode(int hardGoodProductCodeId, string hardGoodProductCodeName)
    {
        // Same fallback as GetProductCode, for hard-good product codes.
        var productCode = hardGoodProductCodeRepository.Get(hardGoodProductCodeId);

        if (productCode == null)
        {
            productCode = new HardGoodProductCode
            {
                Id = hardGoodProductCodeId,
                Name = hardGoodProductCodeName
            };
        }
        return productCode;
    }

    public void AddReasonCode(ProductCode productCode, DifferenceReasonCode reasonCode)
    {
        // Keyed by product code Id, so each code holds at most one reason and a later call
        // replaces the earlier one.
        if (ProductCodeReasonCodes.ContainsKey(productCode.Id))
            ProductCodeReasonCodes[productCode.Id] = reasonCode;
        else
            ProductCodeReasonCodes.Add(productCode.Id, reasonCode);
    }

    public void AddReasonCode(HardGoodProductCode productCode, DifferenceReasonCode reasonCode)
    {
        if (HardGoodReasonCodes.ContainsKey(productCode.Id))
            HardGoodReasonCodes[productCode.Id] = reasonCode;
        else
            HardGoodReasonCodes.Add(productCode.Id, reasonCode);
    }

    public DifferenceReasonCode GetReasonCode(ProductCode productCode)
    {
        // A null product code or an unknown Id yields null rather than throwing.
        if (productCode != null && ProductCodeReasonCodes.ContainsKey(productCode.Id))
            return ProductCodeReasonCodes[productCode.Id];

        return null;
    }

    public DifferenceReasonCode GetReasonCode(HardGoodProductCode productCode)
    {
        if (productCode != null && HardGoodReasonCodes.ContainsKey(productCode.Id))
            return HardGoodReasonCodes[productCode.Id];

        return null;
    }

    public void ClearReasonCodes()
    {
        ProductCodeReasonCodes.Clear();
        HardGoodReasonCodes.Clear();
    }

    public abstract Task<Order> GetOrder(IActionAdapter adapter, string orderNumber);

    /// <summary>
    /// Asset lines are added before hard-good lines; either input is skipped when HasItems is
    /// false, and each line sets only the ordered quantity for its own kind.
    /// </summary>
    protected List<OrderLineItem> ConvertLineItems(List<OrderResultLineItem> assetLineItems, List<OrderResultHardGoodItem> hardGoodLineItems)
    {
        var loadLineItems = new List<OrderLineItem>();

        if (assetLineItems.HasItems())
        {
            loadLineItems.AddRange(assetLineItems.Select(li => new OrderLineItem
            {
                ProductCode = GetAssetProductCode(li.ProductCode?.TId),
                LineNumber = li.AccountingLineNumber,
                OrderedAssetShipQuantity = li.OrderQuantity,
                OrderItemOwnerFlag = GetOrderItemOwnerFlag(li.OrderItemOwnerFlag?.TId),
                Comments = li.Comments
            }));
        }

        if (hardGoodLineItems.HasItems())
        {
            loadLineItems.AddRange(hardGoodLineItems.Select(li => new OrderLineItem
            {
                HardGoodProductCode = GetHardGoodProductCode(li.ProductCode?.TId),
                LineNumber = li.AccountingLineNumber,
                OrderedHardGoodShipQuantity = li.OrderQuantity,
                OrderItemOwnerFlag = GetOrderItemOwnerFlag(li.OrderItemOwnerFlag?.TId),
                Comments = li.Comments
            }));
        }

        return loadLineItems;
    }

    /// <summary>
    /// Unlike GetProductCode, this overload builds no placeholder: a missing id gives null, and
    /// otherwise the repository result is passed through as it is.
    /// </summary>
    private ProductCode GetAssetProductCode(int? productCodeId)
    {
        if (!productCodeId.HasValue)
            return null;

        return productCodeRepository.Get(productCodeId.Value);
    }

    private HardGoodProductCode GetHardGoodProductCode(int? productCodeId)
    {
        if (!productCodeId.HasValue)
            return null;

        return hardGoodProductCodeRepository.Get(productCodeId.Value);
    }

    /// <summary>
    /// A missing owner-flag id leaves OrderItemOwnerFlag null on the converted line.
    /// </summary>
    private OrderItemOwnerFlag GetOrderItemOwnerFlag(int? orderItemOwnerFlagId)
    {
        if (!orderItemOwnerFlagId.HasValue)
            return null;

        return orderItemOwnerFlagRepository.Get(orderItemOwnerFlagId.Value);
    }

    public abstract Task<List<LoadLineItem>> GetOrderItems(IActionAdapter adapter);
}
