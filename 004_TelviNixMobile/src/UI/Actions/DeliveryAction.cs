using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Delivers the items of an order to its customer and takes back returns, with payments,
/// prices, reason codes and guide numbers. A delivery to be signed later is kept back until it
/// is signed.
/// </summary>
public class DeliveryAction : BaseDeliveryAction, ISelectTripOrderAction<Order>, IActionSupportsHtmlAndThermalPrinting, IDeliverySummary
{
    private const string PaymentsStateKey = "DeliveryAction_Payments";
    private const string NotScannedVolumesStateKey = "DeliveryAction_NotScannedVolumes";
    private const string ReasonCodesStateKey = "DeliveryAction_ReasonCodes";
    private const string LineItemPriceOverridesStateKey = "DeliveryAction_LineItemPriceOverrides";
    private const string CachedLineItemPricesStateKey = "DeliveryAction_CachedLineItemPrices";
    private const string GuideNumberRequestsStateKey = "DeliveryAction_GuideNumberRequests";
    private const string InitialEnterAssetsDateTimeStateKey = "DeliveryAction_InitialEnterAssetsDateTime";
    private const string IsTransferringAssetsFromRelatedHoldersStateKey = "DeliveryAction_IsTransferringAssetsFromRelatedHolders";

    private readonly IOrderRepository orderRepository;
    private readonly DeliveryLineItemMatchingService lineItemMatchingService;

    public DeliveryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        orderRepository = IoC.Resolve<IOrderRepository>();
        lineItemMatchingService = IoC.Resolve<DeliveryLineItemMatchingService>();

        InitializeIfNotSet(PaymentsStateKey, new List<Payment>());
        InitializeIfNotSet(ReasonCodesStateKey, new List<KeyValuePair<OrderLineItem, DifferenceReasonCode>>());
        InitializeIfNotSet(LineItemPriceOverridesStateKey, new List<LineItemPriceOverride>());
        InitializeIfNotSet(GuideNumberRequestsStateKey, new List<GuideNumberRequest>());
        InitializeIfNotSet(ActionDataType.DeliveryNsLotNumbersWithQuantity, new List<OrderLineItem>());
        InitializeIfNotSet(ActionDataType.DeliveryHardGoodLotNumbersWithQuantity, new List<OrderLineItem>());
    }

    private bool IsPaperlessDelivery => SubType == ActionSubType.PodDelivery;

    #region Entering assets

    public virtual MobileViews ScanAssetsView => MobileViews.ScanAssets;

    public virtual SimpleScanAssetsOptions SimpleScanAssetsOptions => SimpleScanAssetsOptions.Default;

    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        Rows = new IValueRow[]
        {
            new LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelCustomer,
                Value = action => action.GetActionData(ActionDataType.Holder)?.FullName
            },
            new LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelDeliveryNumber,
                Value = action => (action as DeliveryAction)?.ControlStr
            }
        },
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = EntryMode,
            ProductSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.HardGoods,
            AllowSecondaryAddNew = DeviceConfig.DeliveryEnableSecondaryAddNew,
            FetchContainerChildren = true,
            LookupType = GetLookupType(),
            AssetClassificationStrategy = IsPaperlessDelivery ? AssetClassificationStrategy.CollectPaperlessDeliveryInfo : AssetClassificationStrategy.NotRequired,
            CheckForReservedAssets = IsPaperlessDelivery,
            SimpleScanAssetsOptions = SimpleScanAssetsOptions
        },
        ScanAssetsView = ScanAssetsView
    };

    private LookupTypes GetLookupType()
    {
        if (this is SimpleDeliveryAction)
        {
            return LookupTypes.SimpleDelivery;
        }

        if (IsPaperlessDelivery)
        {
            return DeviceConfig.EnableOnlineLookupForPaperlessDelivery ? LookupTypes.PaperlessDeliveryOnline : LookupTypes.PaperlessDeliveryOffline;
        }

        return LookupTypes.LookupByAction;
    }

    /// <summary>
    /// When the enter-assets screen was first shown; the record can use it as its start.
    /// </summary>
    public DateTime? InitialEnterAssetsDateTime
    {
        get => GetActionData<DateTime?>(InitialEnterAssetsDateTimeStateKey);
        set => SetActionData(InitialEnterAssetsDateTimeStateKey, value);
    }

    /// <summary>
    /// Set once the driver chose to transfer the assets of related customers without being asked
    /// again.
    /// </summary>
    public bool IsTransferringAssetsFromRelatedHolders
    {
        get => GetActionData<bool>(IsTransferringAssetsFromRelatedHoldersStateKey);
        set => SetActionData(IsTransferringAssetsFromRelatedHoldersStateKey, value);
    }

    /// <summary>
    /// Assets reserved on the server for the chosen order.
    /// </summary>
    public IList<OrderAsset> ReservedAssets => Order is { Id: > 0 }
        ? IoC.Resolve<OrderAssetRepository>().GetReservedAssetsFor(Order.Id).ToList()
        : new List<OrderAsset>();

    /// <summary>
    /// Volumes entered for not scanned assets, by product code and line number.
    /// </summary>
    public Dictionary<(int ProductCodeId, decimal LineNumber), List<DecimalLine>> NotScannedVolumes
    {
        get => (GetActionData<List<KeyValuePair<(int ProductCodeId, decimal LineNumber), List<DecimalLine>>>>(NotScannedVolumesStateKey) ?? [])
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        set => SetActionData(NotScannedVolumesStateKey, value?.ToList());
    }

    public bool HasAssetsOrHardGoods => HasAssets || HardGoods.Any();

    #endregion

    #region Order

    /// <summary>
    /// An order that mixes things this delivery cannot handle is refused.
    /// </summary>
    public virtual bool IsOrderSupported(Order order) => true;

    public virtual bool IsManualOrderEntrySupported => true;

    public string LocationLabel => LocalizableStrings.LabelDeliverFrom;

    public bool HasPlannedOrder => Order?.IsPlanned ?? false;

    /// <summary>
    /// The delivery number as scanned or keyed in.
    /// </summary>
    public string ControlStr => GetActionData(DataKey.DeliveryNumber).TagValueOrDefault();

    public string OrderNumber => Order?.OrderNumber ?? ControlStr;

    public string PurchaseOrder => GetActionData(ActionDataType.PurchaseOrder);

    public string TripNumber => GetActionData(ActionDataType.OrderTrip)?.TripNumber ?? Order?.TripNumber;

    public string OrderHolderName => Order?.HolderName ?? Holder?.DisplayName;

    public string LocalEffectiveDate => Effective.ToLocalTimeString();

    public bool IsPricingRequired => Order?.IsPricingRequired ?? false;

    public bool CanShip => EntryMode.CanShip();

    public List<OrderLineItem> OrderLineItems => GetSelectedOrderLineItems().ToList();

    /// <summary>
    /// The customer signs on a screen of its own after the handover, rather than on the
    /// confirmation screen.
    /// </summary>
    public bool ShowSignatureScreenAfterConfirmation => DeviceConfig.SignAfterConfirmationScreen;

    /// <summary>
    /// The difference reasons are asked where the device config enables them and the delivery
    /// differs from its order; the payments step is taken only where the device config collects
    /// payments; the signature screen only where it comes after the handover. With electronic guide
    /// numbers, a guide number is requested for the returned assets that no shipped asset's guide
    /// number covers, once for the same assets, and then awaited.
    /// </summary>
    public override bool CanNavigateTo(WorkflowStep step)
    {
        if (ViewOrReferenceViewIs(step, MobileViews.DeliveryItemsNotMatching))
            return base.CanNavigateTo(step) && DeviceConfig.EnableDifferenceReasonCodes && GetNonMatchingLineItems().Any();

        if (ViewOrReferenceViewIs(step, MobileViews.EnterPayments))
            return base.CanNavigateTo(step) && DeviceConfig.CollectPaymentsOnTaMobile7;

        if (ViewOrReferenceViewIs(step, MobileViews.DeliverySignature))
            return base.CanNavigateTo(step) && ShowSignatureScreenAfterConfirmation;

        if (step.View is MobileViews.RequestGuideNumberForReturnedAssets or MobileViews.AwaitRequestedGuideNumberResponse)
        {
            var criteria = GuideNumberCriteria.ForDeliveryAction(this);
            var requested = GuideNumberRequests.Any(request => request.Criteria == criteria);
            return DeviceConfig.IsUsingElectronicGuideNumbers && criteria.UncoveredAssetCount > 0
                && requested == (step.View == MobileViews.AwaitRequestedGuideNumberResponse);
        }

        return base.CanNavigateTo(step);
    }

    /// <summary>
    /// The order already had a part of it delivered by an earlier, paused delivery.
    /// </summary>
    public bool IsCompletingPausedDelivery => Order is { Id: > 0 } &&
        orderRepository.GetLineItemsFor(Order.Id, true, false, true).Any(l => l.HasPreviouslyDeliveredShip || l.HasPreviouslyDeliveredReturn);

    /// <summary>
    /// The lines of the order with the entered assets, not scanned assets, hard goods and service
    /// items matched to them; entries without a line get lines of their own.
    /// </summary>
    public IEnumerable<OrderLineItem> GetLineItems(Order order)
    {
        return GetLineItems(order, GetLineItemsParameters.Default);
    }

    /// <summary>
    /// The lines of the order with the given id, of the kinds asked for, with the entries of this
    /// delivery matched to them.
    /// </summary>
    public IEnumerable<OrderLineItem> GetLineItems(int orderId, bool getHardGoods, bool getOrderCharges, bool getServiceItems)
    {
        var order = orderRepository.Get(orderId);
        if (order == null)
        {
            return Enumerable.Empty<OrderLineItem>();
        }

        var lineItems = orderRepository.GetLineItemsFor(orderId, getHardGoods, getOrderCharges, getServiceItems);
        RelateEntriesTo(order, lineItems, getHardGoods, getServiceItems, false);
        return SortLineItems(lineItems);
    }

    public IEnumerable<OrderLineItem> GetSelectedOrderLineItems()
    {
        return GetLineItems(Order, GetLineItemsParameters.Default);
    }

    public IEnumerable<OrderLineItem> GetSelectedOrderLineItems(GetLineItemsParameters parameters)
    {
        return GetLineItems(Order, parameters);
    }

    private IEnumerable<OrderLineItem> GetLineItems(Order order, GetLineItemsParameters parameters)
    {
        if (order == null)
        {
            return Enumerable.Empty<OrderLineItem>();
        }

        var getOtherItems = !parameters.AssetsOnly;
        var lineItems = order.IsManuallyEntered
            ? new List<OrderLineItem>()
            : orderRepository.GetLineItemsFor(order.Id, getOtherItems, getOtherItems && parameters.IncludeOrderCharges, getOtherItems);

        RelateEntriesTo(order, lineItems, getOtherItems, getOtherItems, parameters.UseDisplayProductCode);

        if (parameters.AssetsOnly)
        {
            lineItems = lineItems.Where(l => l.IsAssetLineItem).ToList();
        }

        return parameters.Sorted ? SortLineItems(lineItems) : lineItems;
    }

    private void RelateEntriesTo(Order order, List<OrderLineItem> lineItems, bool relateHardGoods, bool relateServiceItems, bool useDisplayProductCode)
    {
        lineItemMatchingService.RelateAssetsToLineItems(lineItems, Assets.ToList(), NotScannedAssets.ToList(), useDisplayProductCode, DeviceConfig.SkipAssetEmptyProductCodeSwitching);

        if (relateHardGoods)
        {
            lineItemMatchingService.RelateHardGoodsToLineItems(lineItems, HardGoods.ToList());
        }

        if (relateServiceItems)
        {
            lineItemMatchingService.RelateServiceItemsToLineItems(lineItems, ServiceItems.ToList());
        }

        if (order.IsPricingRequired)
        {
            IoC.Resolve<OrderLineItemPricingService>().AssignPricesToLineItems(order, lineItems, LineItemPriceOverrides);
        }
    }

    private static IEnumerable<OrderLineItem> SortLineItems(IEnumerable<OrderLineItem> lineItems)
    {
        return lineItems.OrderBy(i => i.LineNumber).ThenBy(i => i.DisplayName).ToList();
    }

    /// <summary>
    /// Finds the line the asset belongs to; when none fits, a new line is made for it (not added
    /// to the given lines) and false is returned.
    /// </summary>
    public bool TryGetLineItemForAsset(AssetEntryBase asset, IEnumerable<OrderLineItem> lineItems, out OrderLineItem lineItem)
    {
        return lineItemMatchingService.TryMatchAssetToExistingLineItem(lineItems.ToList(), asset, DeviceConfig.SkipAssetEmptyProductCodeSwitching, out lineItem);
    }

    #endregion

    #region Quantities of a line

    private static IEnumerable<AssetEntry> ScannedOn(OrderLineItem lineItem) => lineItem.Assets.OfType<AssetEntry>();

    private static IEnumerable<NotScannedAssetEntry> NotScannedOn(OrderLineItem lineItem) => lineItem.Assets.OfType<NotScannedAssetEntry>();

    public int GetSerializedShipQuantity(OrderLineItem lineItem) => ScannedOn(lineItem).Count(a => a.IsShip);

    public int GetSerializedReturnQuantity(OrderLineItem lineItem) => ScannedOn(lineItem).Count(a => a.IsReturn);

    public int GetSerializedFullReturnQuantity(OrderLineItem lineItem) => ScannedOn(lineItem).Count(a => a.IsReturn && a.IsFullReturn);

    /// <summary>
    /// What a line ships without scanning: its not scanned assets, or on a hard good line its hard goods.
    /// </summary>
    public decimal GetNonScannedShipQuantity(OrderLineItem lineItem) => lineItem.IsHardGoodsLineItem
        ? lineItem.ActualHardGoodShipQuantity
        : NotScannedOn(lineItem).Where(ns => ns.IsShip).Sum(ns => ns.Quantity);

    public int GetNonScannedReturnQuantity(OrderLineItem lineItem) => NotScannedOn(lineItem).Where(ns => ns.IsReturn).Sum(ns => ns.Quantity);

    public int GetNonScannedFullReturnQuantity(OrderLineItem lineItem) => NotScannedOn(lineItem).Where(ns => ns.IsReturn && ns.IsFullReturn).Sum(ns => ns.Quantity);

    /// <summary>
    /// The lot numbers of a not scanned or hard good line: the lots recorded for this line with
    /// their quantities, then the lots of other lines of the same product without a quantity.
    /// Null for other lines.
    /// </summary>
    public List<LotNumberWithDecimalQuantity> CreateLotNumbersWithQuantity(OrderLineItem lineItem)
    {
        List<OrderLineItem> recordedLots;
        Func<OrderLineItem, bool> sameProduct;
        if (lineItem.IsHardGoodsLineItem)
        {
            recordedLots = GetActionData(ActionDataType.DeliveryHardGoodLotNumbersWithQuantity);
            sameProduct = l => l.HardGoodProductCode?.Id == lineItem.HardGoodProductCode?.Id;
        }
        else if (lineItem.IsAssetLineItem)
        {
            recordedLots = GetActionData(ActionDataType.DeliveryNsLotNumbersWithQuantity);
            sameProduct = l => l.ProductCode?.Id == lineItem.ProductCode?.Id;
        }
        else
        {
            return null;
        }

        recordedLots ??= [];
        var sameLine = recordedLots.Where(sameProduct).FirstOrDefault(l =>
            l.OrderItemOwnerFlag?.Id == lineItem.OrderItemOwnerFlag?.Id && l.LineNumber == lineItem.LineNumber);
        var lotNumbersWithQuantity = sameLine?.LotNumbers ?? new List<LotNumberWithDecimalQuantity>();

        foreach (var lot in recordedLots.Where(sameProduct).Where(l => l != sameLine).SelectMany(l => l.LotNumbers ?? []))
        {
            if (lotNumbersWithQuantity.None(ln => ln.LotNumber == lot.LotNumber))
            {
                lotNumbersWithQuantity.Add(new LotNumberWithDecimalQuantity { LotNumber = lot.LotNumber });
            }
        }

        return lotNumbersWithQuantity;
    }

    #endregion

    #region Payments, prices and reason codes

    public List<Payment> Payments
    {
        get => GetActionData<List<Payment>>(PaymentsStateKey);
        set => SetActionData(PaymentsStateKey, value ?? new List<Payment>());
    }

    /// <summary>
    /// Unit prices the driver changed, applied over the trip prices.
    /// </summary>
    public List<LineItemPriceOverride> LineItemPriceOverrides
    {
        get => GetActionData<List<LineItemPriceOverride>>(LineItemPriceOverridesStateKey);
        set => SetActionData(LineItemPriceOverridesStateKey, value ?? new List<LineItemPriceOverride>());
    }

    /// <summary>
    /// The line prices as they stood when the record was saved.
    /// </summary>
    public List<DeliveryLineItemPrice> CachedLineItemPrices
    {
        get => GetActionData<List<DeliveryLineItemPrice>>(CachedLineItemPricesStateKey);
        private set => SetActionData(CachedLineItemPricesStateKey, value);
    }

    /// <summary>
    /// Why the delivered quantities differ from the ordered ones, by order line.
    /// </summary>
    public List<KeyValuePair<OrderLineItem, DifferenceReasonCode>> ReasonCodes
    {
        get => GetActionData<List<KeyValuePair<OrderLineItem, DifferenceReasonCode>>>(ReasonCodesStateKey);
        set => SetActionData(ReasonCodesStateKey, value ?? new List<KeyValuePair<OrderLineItem, DifferenceReasonCode>>());
    }

    public void ClearReasonCodes()
    {
        ReasonCodes = new List<KeyValuePair<OrderLineItem, DifferenceReasonCode>>();
    }

    /// <summary>
    /// The lines of the order whose delivered or returned quantities differ from the ordered ones.
    /// </summary>
    public IEnumerable<OrderLineItem> GetNonMatchingLineItems() => GetSelectedOrderLineItems()
        .Where(l => !l.IsOrderedAndActualMatching(DeviceConfig.OrderItemWithNoDeliverQuantityConsideredMatching));

    /// <summary>
    /// The reason given for a line, found by its product and owner flag (what the record sends of it).
    /// </summary>
    public DifferenceReasonCode GetReasonCode(OrderLineItem lineItem) =>
        ReasonCodes.FirstOrDefault(r => IsSameLine(r.Key, lineItem)).Value;

    /// <summary>
    /// One reason a line; a later one replaces the earlier.
    /// </summary>
    public void AddReasonCode(OrderLineItem lineItem, DifferenceReasonCode reasonCode)
    {
        var reasonCodes = ReasonCodes;
        reasonCodes.RemoveAll(r => IsSameLine(r.Key, lineItem));
        reasonCodes.Add(new KeyValuePair<OrderLineItem, DifferenceReasonCode>(lineItem, reasonCode));
        ReasonCodes = reasonCodes;
    }

    private static bool IsSameLine(OrderLineItem a, OrderLineItem b) =>
        a.ProductCode?.Id == b.ProductCode?.Id && a.HardGoodProductCode?.Id == b.HardGoodProductCode?.Id &&
        a.ServiceProductCode?.Id == b.ServiceProductCode?.Id && a.OrderItemOwnerFlag?.Id == b.OrderItemOwnerFlag?.Id;

    /// <summary>
    /// Prices of the lines that ship something and have a price.
    /// </summary>
    private List<DeliveryLineItemPrice> CreateLineItemPrices()
    {
        return GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedWithoutCharges)
            .Where(l => l.ActualShipQuantityTotal > 0 && l.EffectiveUnitPrice.HasValue)
            .Select(l => new DeliveryLineItemPrice
            {
                ProductCodeId = l.IsAssetLineItem ? l.ProductCode?.Id : null,
                HardGoodProductCodeId = l.IsHardGoodsLineItem ? l.HardGoodProductCode?.Id : null,
                ServiceProductCodeId = l.IsServiceItemLineItem ? l.ServiceProductCode?.Id : null,
                OrderItemOwnerFlagId = l.OrderItemOwnerFlag?.Id,
                UnitPrice = l.EffectiveUnitPrice.Value,
                OriginalUnitPrice = l.UnitPrice ?? l.EffectiveUnitPrice.Value,
                PricingQuantity = l.PricingQuantity ?? 0,
                UnitOfMeasureId = l.UnitOfMeasureId,
                PreTaxTotal = l.LineItemSubTotal ?? 0,
                Tax = l.TaxTotal,
                Currency = l.Currency
            })
            .ToList();
    }

    #endregion

    #region Guide numbers

    public List<GuideNumberRequest> GuideNumberRequests => GetActionData<List<GuideNumberRequest>>(GuideNumberRequestsStateKey);

    /// <summary>
    /// The guide numbers of the delivery for the receipt: those of the shipped assets, the one for
    /// the returned assets and the contingency number. The guide number types are taken in their
    /// display order for these three kinds.
    /// </summary>
    public DeliveryGuideNumber[] GetDeliveryGuideNumbers()
    {
        var types = IoC.Resolve<IElectronicGuideNumberTypeRepository>().GetAllAsMap().Values.OrderBy(t => t.DisplayIndex).ToList();
        var valuesByKind = new[]
        {
            Assets.Where(a => a.IsShip)
                .Select(a => a.GetCustomAssetInfo(CustomAssetInfoTypeIds.ElectronicGuideNumber)?.Value)
                .Where(v => v.HasValue())
                .Distinct()
                .ToList(),
            new List<string> { GetDynamicFormFieldValue(FormFieldIds.ReturnedAssetsElectronicGuideNumber, null) }.Where(v => v.HasValue()).ToList(),
            new List<string> { GetDynamicFormFieldValue(FormFieldIds.ReturnedAssetsContingencyNumber, null) }.Where(v => v.HasValue()).ToList()
        };

        return valuesByKind
            .Select((values, index) => (Type: types.ElementAtOrDefault(index), Values: values))
            .Where(kind => kind.Type != null && kind.Values.Any())
            .Select(kind => new DeliveryGuideNumber { Type = kind.Type, Values = string.Join(", ", kind.Values) })
            .ToArray();
    }

    #endregion

    #region Receipt

    public bool HtmlTemplateHasValue => DeviceConfig.HtmlPrintingDeliveryReceiptTemplate.HasValue();

    public override bool SupportsHtmlReceipts => HtmlTemplateHasValue;

    public string GetHtmlDocument()
    {
        return IoC.Resolve<HtmlDeliveryReceiptService>().CreateHtmlDocumentForDisplay(this);
    }

    /// <summary>
    /// An HTML receipt is saved when an HTML template is configured, else the text receipt.
    /// </summary>
    protected override string CreateFormattedPrintContent()
    {
        return HtmlTemplateHasValue
            ? IoC.Resolve<HtmlDeliveryReceiptService>().CreateHtmlDocumentForSync(this)
            : base.CreateFormattedPrintContent();
    }

    /// <summary>
    /// A planned order needs a delivery counter for its receipt when counters are in use and it
    /// has none yet.
    /// </summary>
    public override bool RequiresDeliveryCounter =>
        DeviceConfig.MinimumDeliverCounterLength > 0 && Order is { IsPlanned: true, DeliveryCounter: null };

    /// <summary>
    /// Stores a value in a fixed dynamic form field, made from the field's configuration.
    /// </summary>
    public void SetDynamicFormFieldAndValue(int formFieldId, string value)
    {
        var formField = IoC.Resolve<IFormFieldRepository>().GetFormFieldFor(formFieldId);
        if (formField == null)
        {
            return;
        }

        var dynamicFormField = DynamicFormField.Create(formField, new DynamicFormFieldValue { Value = value, HasBeenSet = true }, null, null, null, true, null, null);
        SetDynamicFormFieldValue(dynamicFormField, false, false);
    }

    #endregion

    /// <summary>
    /// A delivery the customer signs later waits in the deferred records until it is signed or its
    /// waiting time ran out.
    /// </summary>
    public override bool ShouldDeferSync => SignLater && !ExceededDeferredActionTimeout;

    /// <summary>
    /// A completed delivery and its payments are kept on the device for reprinting receipts,
    /// truck inventory and handing in payments.
    /// </summary>
    public override void CacheCompletedAction()
    {
        var inventoryLocationTId = IoC.Resolve<IPreferencesManager>().AuthenticationSession?.InventoryLocation?.TId;
        IoC.Resolve<CompletedDeliveriesCache>().Add(CompletedDelivery.CreateFrom(DeviceConfig, this, inventoryLocationTId));

        var completedPaymentsCache = IoC.Resolve<CompletedPaymentsCache>();
        foreach (var payment in CompletedPayment.CreateFrom(this).ToList())
        {
            completedPaymentsCache.Add(payment);
        }
    }

    public override void BeforeSave()
    {
        base.BeforeSave();

        if (IsPricingRequired)
        {
            CachedLineItemPrices = CreateLineItemPrices();
        }
    }
}
