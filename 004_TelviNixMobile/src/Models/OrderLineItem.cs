/*
 * Models one line of an order and derives most of its other members from a few stored fields.
 * LineItemType picks the kind of line from the first product reference that is set: the asset
 * ProductCode, then the hard good, then the service, then a non-empty ChargeCode. The display,
 * description, id and code members all switch on that kind. Ordered, actual, additional and
 * previously delivered quantities feed the completion, progress and ship/return checks.
 * EffectiveUnitPrice, UnitOfMeasureId and TaxRate drive the subtotals and tax. Computed members
 * carry JsonIgnore, so Newtonsoft serialization leaves them out, and IsReasonCodeNotRequired
 * caches a repository lookup on its first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models.Constants;

namespace TelviNix.Mobile.Models
{
    public class OrderLineItem
    {
        public const decimal ForceNewLineItem = -1;

        [Newtonsoft.Json.JsonIgnore]
        public string DisplayName
        {
            get
            {
                string displayName;
                // Each case reads a reference that LineItemType already found non-null, in the
                // same order. Charge lines have no product, so their ChargeCode serves as the
                // name, and Unknown lines give null.
                switch (LineItemType)
                {
                    case OrderLineItemTypes.Asset:
                        displayName = ProductCode.Name;
                        break;
                    case OrderLineItemTypes.HardGood:
                        displayName = HardGoodProductCode.Name;
                        break;
                    case OrderLineItemTypes.ServiceItem:
                        displayName = ServiceProductCode.Name;
                        break;
                    case OrderLineItemTypes.Charge:
                        displayName = ChargeCode;
                        break;
                    default:
                        displayName = null;
                        break;
                }

                // Only asset lines whose ProductCode is a bulk tank reach this. A null
                // BulkTankDisplayName keeps the product name.
                if (IsBulkTankLineItem)
                {
                    displayName = BulkTankDisplayName ?? displayName;
                }

                // A LineNumber of zero or below gives the bare name. A positive one is prefixed
                // with its normalized value and a colon.
                return LineNumber > 0 ? ($"{LineNumber.Normalize()}: {displayName}") : displayName;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string Description
        {
            get
            {
                string description;
                // Mirrors DisplayName's switch, but charge lines use ChargeDescription, and there
                // is no bulk tank override or line number prefix.
                switch (LineItemType)
                {
                    case OrderLineItemTypes.Asset:
                        description = ProductCode.Description;
                        break;
                    case OrderLineItemTypes.HardGood:
                        description = HardGoodProductCode.Description;
                        break;
                    case OrderLineItemTypes.ServiceItem:
                        description = ServiceProductCode.Description;
                        break;
                    case OrderLineItemTypes.Charge:
                        description = ChargeDescription;
                        break;
                    default:
                        description = null;
                        break;
                }

                return description;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool Completed
        {
            get
            {
                // Hard goods and services only need actual plus additional plus previously
                // delivered to reach the ordered amount. Other kinds also need enough returns, and
                // the && applies to the whole ship-or-obsolete group. For example, 3 shipped plus
                // 2 previously shipped against 5 ordered meets the ship side, but 1 return against
                // 2 ordered returns still gives false. Bulk tanks compare volume rather than
                // counts. An obsolete asset product skips the ship check. A charge line with every
                // count at zero passes both sides, because 0 >= 0.
                return LineItemType == OrderLineItemTypes.HardGood
                    ? ActualHardGoodShipQuantity + AdditionalHardGoodShipQuantity + PreviouslyDeliveredHardGoodShipQuantity >= OrderedHardGoodShipQuantity
                    : LineItemType == OrderLineItemTypes.ServiceItem
                        ? ActualServiceItemQuantity + AdditionalServiceItemQuantity + PreviouslyDeliveredServiceItemQuantity >= OrderedServiceItemQuantity
                        : ((IsBulkTankLineItem
                               ? TotalVolumeDeliveredWithPrevious >= OrderedQuantityTotal
                               : ActualAssetShipQuantity + PreviouslyDeliveredAssetShipQuantity >= OrderedAssetShipQuantity) || IsForObsoleteAssetProductCode)
                          && ActualReturnQuantity + PreviouslyDeliveredAssetReturnQuantity >= OrderedReturnQuantity;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool InProgress
        {
            get
            {
                // True only while a hard good or service line is partly delivered, so above zero
                // but below the ordered amount. For example, 2 of 4 gives true, while 0 or 4 of 4
                // gives false. Asset, charge and unknown lines always give false.
                switch (LineItemType)
                {
                    case OrderLineItemTypes.HardGood:
                        return ActualHardGoodShipQuantity + AdditionalHardGoodShipQuantity + PreviouslyDeliveredHardGoodShipQuantity < OrderedHardGoodShipQuantity
                               && ActualHardGoodShipQuantity + AdditionalHardGoodShipQuantity + PreviouslyDeliveredHardGoodShipQuantity > 0;

                    case OrderLineItemTypes.ServiceItem:
                        return ActualServiceItemQuantity + AdditionalServiceItemQuantity + PreviouslyDeliveredServiceItemQuantity < OrderedServiceItemQuantity
                               && ActualServiceItemQuantity + AdditionalServiceItemQuantity + PreviouslyDeliveredServiceItemQuantity > 0;
                }

                return false;
            }
        }

        /// <summary>
        /// Charge and service lines report no ships even when their quantities are positive.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasShips => (ActualShipQuantityTotal > 0 || OrderedQuantityTotal > 0) && LineItemType.NotIn(OrderLineItemTypes.Charge, OrderLineItemTypes.ServiceItem);

        [Newtonsoft.Json.JsonIgnore]
        public bool HasReturns => ActualReturnQuantity > 0 || OrderedReturnQuantity > 0;

        public OrderLineItemTypes LineItemType
        {
            get
            {
                // The order of these checks is the precedence rule: a line with both ProductCode
                // and HardGoodProductCode set counts as an Asset. Every member that switches on
                // the type relies on this same order.
                if (ProductCode != null)
                {
                    return OrderLineItemTypes.Asset;
                }

                if (HardGoodProductCode != null)
                {
                    return OrderLineItemTypes.HardGood;
                }

                if (ServiceProductCode != null)
                {
                    return OrderLineItemTypes.ServiceItem;
                }

                if (ChargeCode.HasValue())
                {
                    return OrderLineItemTypes.Charge;
                }

                return OrderLineItemTypes.Unknown;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int? ProductId
        {
            get
            {
                // Charge and Unknown lines have no product, so they fall through to null.
                switch (LineItemType)
                {
                    case OrderLineItemTypes.Asset:
                        return ProductCode.Id;
                    case OrderLineItemTypes.HardGood:
                        return HardGoodProductCode.Id;
                    case OrderLineItemTypes.ServiceItem:
                        return ServiceProductCode.Id;
                }

                return null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsAssetLineItem => LineItemType == OrderLineItemTypes.Asset;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsHardGoodsLineItem => LineItemType == OrderLineItemTypes.HardGood;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsServiceItemLineItem => LineItemType == OrderLineItemTypes.ServiceItem;

        /// <summary>
        /// Returns false when there is no ProductCode, which also means hard good, service and
        /// charge lines are never bulk tanks.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsBulkTankLineItem => ProductCode?.IsBulkTank ?? false;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsOrderChargeLineItem => LineItemType == OrderLineItemTypes.Charge;

        [Newtonsoft.Json.JsonIgnore]
        public string BillingCode => OrderItemOwnerFlag?.AccountingCode;

        /// <summary>
        /// The IsAssetLineItem check runs first, so ProductCode is non-null before its Status is
        /// read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsForObsoleteAssetProductCode => IsAssetLineItem && ProductCode.Status == (int)ProductCodeStatus.Obsolete;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsNotForObsoleteAssetProductCode => !IsForObsoleteAssetProductCode;

        /// <summary>
        /// Classifies the line by its ordered amounts only. A line with ships and no returns is
        /// ship-only, one with returns and no ships is return-only, and one with both is
        /// ship-and-return. With neither, only HasNoShipsOrReturns is true, so the four flags are
        /// mutually exclusive.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsShipOnly => OrderedQuantityTotal > 0 && OrderedReturnQuantity <= 0;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsReturnOnly => OrderedReturnQuantity > 0 && OrderedQuantityTotal <= 0;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsShipAndReturn => OrderedQuantityTotal > 0 && OrderedReturnQuantity > 0;

        [Newtonsoft.Json.JsonIgnore]
        public bool HasNoShipsOrReturns => OrderedQuantityTotal <= 0 && OrderedReturnQuantity <= 0;

        /// <summary>
        /// An ordered total of zero always counts as reserved.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool ReserveComplete => OrderedQuantityTotal <= ReservedQuantity;

        public virtual int OrderedAssetShipQuantity { get; set; }
        /// <summary>
        /// Hard good quantities are decimal and can be fractional, while asset and service
        /// quantities are whole numbers.
        /// </summary>
        public virtual decimal OrderedHardGoodShipQuantity { get; set; }
        public virtual int OrderedServiceItemQuantity { get; set; }

        public virtual int ActualAssetShipQuantity { get; set; }
        public virtual decimal ActualHardGoodShipQuantity { get; set; }
        public virtual int ActualServiceItemQuantity { get; set; }

        public virtual decimal AdditionalHardGoodShipQuantity { get; set; }
        public virtual int AdditionalServiceItemQuantity { get; set; }

        public virtual int OrderedReturnQuantity { get; set; }

        /// <summary>
        /// Cache for IsReasonCodeNotRequired: it is null until the first read, then holds the
        /// computed answer.
        /// </summary>
        private bool? isReasonCodeNotRequired;

        public int ReservedQuantity { get; set; }

        public List<AssetEntryBase> Assets { get; set; } = new List<AssetEntryBase>();

        /// <summary>
        /// Sums all three ordered quantities whatever the line type, so a line with 2 ordered
        /// assets and no other quantities gives 2.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public decimal OrderedQuantityTotal => OrderedAssetShipQuantity + OrderedHardGoodShipQuantity + OrderedServiceItemQuantity;

        [Newtonsoft.Json.JsonIgnore]
        public decimal ActualShipQuantityTotal => ActualAssetShipQuantity + ActualHardGoodShipQuantity + ActualServiceItemQuantity;

        /// <summary>
        /// Assets have no additional quantity, so only the hard good and service extras are added.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public decimal ActualShipAndAdditionalTotal => ActualShipQuantityTotal + AdditionalHardGoodShipQuantity + AdditionalServiceItemQuantity;

        public virtual int ActualReturnQuantity { get; set; }
        public virtual int PreviouslyDeliveredAssetShipQuantity { get; set; }
        public virtual int PreviouslyDeliveredAssetReturnQuantity { get; set; }
        /// <summary>
        /// Added to TotalVolumeDelivered by TotalVolumeDeliveredWithPrevious, which is used for
        /// bulk tank completion, matching and volume pricing.
        /// </summary>
        public virtual decimal PreviouslyDeliveredVolume { get; set; }
        public virtual int? PreviouslyDeliveredVolumeUnitOfMeasureId { get; set; }
        public virtual decimal PreviouslyDeliveredHardGoodShipQuantity { get; set; }
        public virtual int PreviouslyDeliveredServiceItemQuantity { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public decimal PreviouslyDeliveredShipTotal => PreviouslyDeliveredAssetShipQuantity + PreviouslyDeliveredHardGoodShipQuantity + PreviouslyDeliveredServiceItemQuantity;

        [Newtonsoft.Json.JsonIgnore]
        public bool HasPreviouslyDeliveredShip => PreviouslyDeliveredShipTotal > 0;

        [Newtonsoft.Json.JsonIgnore]
        public bool HasPreviouslyDeliveredReturn => PreviouslyDeliveredAssetReturnQuantity > 0;

        [Newtonsoft.Json.JsonIgnore]
        public decimal TotalShipQuantityWithPrevious => ActualShipQuantityTotal + PreviouslyDeliveredShipTotal;

        [Newtonsoft.Json.JsonIgnore]
        public int TotalReturnQuantityWithPrevious => ActualReturnQuantity + PreviouslyDeliveredAssetReturnQuantity;

        /// <summary>
        ///    Used for PO submission, the number displayed in front of the line item asset code, and also for locating the line item for bulk tanks via custom
        ///    info fields on hard goods.
        /// </summary>
        public virtual decimal LineNumber { get; set; }

        /// <summary>
        ///     Used for charge type line items, this is the amount of currency that the line item resolves to
        /// </summary>
        public virtual decimal Amount { get; set; }

        /// <summary>
        ///     Only used for Charge type of line item. In the UI and in other places for other types of line items, the code of the product connected to the line
        ///     item is used
        /// </summary>
        public virtual string ChargeCode { get; set; }

        /// <summary>
        ///     Only used for Charge type of line item. In the UI and in other places for other types of line items, the description of the product connected to the
        ///     line item is used
        /// </summary>
        public virtual string ChargeDescription { get; set; }

        public virtual OrderItemOwnerFlag OrderItemOwnerFlag { get; set; }
        public virtual HardGoodProductCode HardGoodProductCode { get; set; }
        public virtual ServiceProductCode ServiceProductCode { get; set; }
        public virtual string BulkTankDisplayName { get; set; }
        public virtual ProductCode ProductCode { get; set; }
        public virtual DifferenceReasonCode ReasonCode { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public virtual bool IsReasonCodeNotRequired
        {
            // The result is computed once and cached, so later changes to the product references
            // do not change the answer on this instance.
            get
            {
                if (isReasonCodeNotRequired.HasValue)
                {
                    return isReasonCodeNotRequired.Value;
                }

                // The repository is resolved from the IoC container only on a cache miss.
                var customInfoRepository = IoC.Resolve<Data.Repositories.Reference.CustomInfoRepository>();
                int itemTypeId = 0;
                int? itemId = null;
                // The custom-info type id is chosen by the same reference order as LineItemType,
                // so each product kind is looked up under its own key.
                if (ProductCode != null)
                {
                    itemId = ProductCode.Id;
                    itemTypeId = CustomInfo.KnownTypes.DifferenceReasonNotRequiredProductCode;
                }
                else if (HardGoodProductCode != null)
                {
                    itemId = HardGoodProductCode.Id;
                    itemTypeId = CustomInfo.KnownTypes.DifferenceReasonNotRequiredHardGood;
                }
                else if (ServiceProductCode != null)
                {
                    itemId = ServiceProductCode.Id;
                    itemTypeId = CustomInfo.KnownTypes.DifferenceReasonNotRequiredServiceProductCode;
                }

                if (itemId.HasValue)
                {
                    // Only the first matching record counts. When there is no record, or its
                    // BooleanValue is null, the answer is false.
                    isReasonCodeNotRequired = customInfoRepository.GetByItemIdAndTypeId(itemId.Value, itemTypeId).FirstOrDefault()?.BooleanValue ?? false;
                }
                else
                {
                    // Charge and unknown lines have no product id to look up, so they cache false,
                    // meaning a reason code is required.
                    isReasonCodeNotRequired = false;
                }

                return isReasonCodeNotRequired.GetValueOrDefault();
            }
        }

        public virtual DeliveryServiceReasonCode ResolutionCode { get; set; }

        public virtual string SerialNumber { get; set; }

        public virtual string Comments { get; set; }

        public virtual bool IsVolumeRequiredForDelivery { get; set; }

        public decimal? DeliveryVolume { get; set; }

        public bool IsFromReserveFromOrder { get; set; }

        public decimal? UnitPrice { get; set; }

        public decimal? UnitPriceOverride { get; set; }

        public string CustomUnitPriceWarning { get; set; }

        public decimal? TaxRate { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// A non-null override wins even when it equals UnitPrice. For example, no override and a
        /// UnitPrice of 10 gives 10, while an override of 8 gives 8.
        /// </summary>
        public decimal? EffectiveUnitPrice => UnitPriceOverride ?? UnitPrice;

        /// <summary>
        /// An override equal to the base price does not count as overridden.
        /// </summary>
        public bool IsUnitPriceOverriden => UnitPriceOverride != null && UnitPriceOverride != UnitPrice;

        public int? UnitOfMeasureId { get; set; }

        public decimal TotalVolumeDelivered { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool HasBulkVolumeAssigned { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string BulkVolumeUnitOfMeasureCode { get; set; }

        public string HardGoodUnitOfMeasure { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string ActualShipQuantityDisplay
        {
            get
            {
                // A bulk tank with volume assigned shows the delivered volume, with its unit code
                // appended when there is one. Every other line shows the shipped count.
                if (IsBulkTankLineItem && HasBulkVolumeAssigned)
                {
                    var bulkQtyDisplay = TotalVolumeDelivered.Normalize();
                    return !BulkVolumeUnitOfMeasureCode.HasValue() ? bulkQtyDisplay : $"{bulkQtyDisplay} {BulkVolumeUnitOfMeasureCode}";
                }

                return ActualShipQuantityTotal.Normalize();
            }
        }

        /// <summary>
        /// With no UnitOfMeasureId, a line is priced by count. With one, it is priced by delivered
        /// volume.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        private bool IsQtyBasedPricing => UnitOfMeasureId == null;

        [Newtonsoft.Json.JsonIgnore]
        public bool DisplayPrices => TotalShipQuantityWithPrevious > 0;

        [Newtonsoft.Json.JsonIgnore]
        public decimal TotalVolumeDeliveredWithPrevious => TotalVolumeDelivered + PreviouslyDeliveredVolume;

        public string ScannedLotNumber { get; set; }

        public List<LotNumberWithDecimalQuantity> LotNumbers { get; set; }

        public virtual string Notes { get; set; }

        public CompositeProductCode CompositeProductCode { get; set; }

        public virtual bool IsPreviouslyDeliveredAdHocItem { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string LineItemSubTotalDisplay
        {
            get
            {
                if (!LineItemSubTotal.HasValue)
                {
                    return string.Empty;
                }

                return Infrastructure.CurrencyTools.FormatPriceWithCurrency(LineItemSubTotal.Value, Currency);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string LineItemSubTotalWithPreviousQuantitiesDisplay
        {
            get
            {
                if (!LineItemSubTotalWithPreviousQuantities.HasValue)
                {
                    return string.Empty;
                }

                return Infrastructure.CurrencyTools.FormatPriceWithCurrency(LineItemSubTotalWithPreviousQuantities.Value, Currency);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string UnitPriceDisplay
        {
            get
            {
                if (!UnitPrice.HasValue)
                {
                    return string.Empty;
                }

                return Infrastructure.CurrencyTools.FormatPriceWithCurrency(UnitPrice.Value, Currency);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string EffectiveUnitPriceDisplay
        {
            get
            {
                if (!EffectiveUnitPrice.HasValue)
                {
                    return string.Empty;
                }

                return Infrastructure.CurrencyTools.FormatPriceWithCurrency(EffectiveUnitPrice.Value, Currency);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public decimal? LineItemSubTotal
        {
            get
            {
                // There is no subtotal without a price, and the display members then show an empty
                // string.
                if (!EffectiveUnitPrice.HasValue)
                {
                    return null;
                }

                // For example, an effective price of 2.50 and 4 shipped gives 10.00. Volume
                // pricing multiplies by TotalVolumeDelivered instead.
                if (IsQtyBasedPricing)
                {
                    return (EffectiveUnitPrice.Value) * ActualShipQuantityTotal;
                }
                return (EffectiveUnitPrice.Value) * TotalVolumeDelivered;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public decimal? LineItemSubTotalWithPreviousQuantities
        {
            get
            {
                if (!EffectiveUnitPrice.HasValue)
                {
                    return null;
                }

                if (IsQtyBasedPricing)
                {
                    // Same as LineItemSubTotal, but it also counts the quantity or volume
                    // delivered before.
                    return EffectiveUnitPrice.Value * TotalShipQuantityWithPrevious;
                }

                return EffectiveUnitPrice.Value * TotalVolumeDeliveredWithPrevious;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public decimal? LineItemOrderedSubTotal
        {
            get
            {
                if (!EffectiveUnitPrice.HasValue)
                {
                    return null;
                }

                // Count pricing multiplies by the ordered total. Volume pricing still multiplies
                // by the delivered volume.
                if (IsQtyBasedPricing)
                {
                    return (EffectiveUnitPrice.Value) * OrderedQuantityTotal;
                }

                return (EffectiveUnitPrice.Value) * TotalVolumeDelivered;
            }
        }

        /// <summary>
        ///     Use this for pricing calcs. It will take the right volume based on the pricing type (qty or vol based).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public decimal? PricingQuantity => IsQtyBasedPricing ? ActualShipQuantityTotal : TotalVolumeDelivered;

        /// <summary>
        ///     Use this for pricing calcs. It will take the right volume based on the pricing type (qty or vol based).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public decimal? PricingQuantityWithPrevious => IsQtyBasedPricing ? TotalShipQuantityWithPrevious : TotalVolumeDeliveredWithPrevious;

        [Newtonsoft.Json.JsonIgnore]
        public decimal TaxTotal
        {
            get
            {
                // TaxRate is a percentage: a subtotal of 10 with a rate of 8 gives 0.8. A missing
                // subtotal, a missing rate or a rate at or below zero gives 0.
                if (LineItemSubTotal.HasValue && TaxRate.HasValue && TaxRate > 0)
                {
                    return LineItemSubTotal.Value * (TaxRate.Value / 100);
                }

                return 0;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public decimal TaxTotalWithPreviousQuantities
        {
            get
            {
                if (LineItemSubTotalWithPreviousQuantities.HasValue && TaxRate.HasValue && TaxRate > 0)
                {
                    return LineItemSubTotalWithPreviousQuantities.Value * (TaxRate.Value / 100);
                }

                return 0;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int DeliveredPackQuantity => GetPackQuantity(true);

        [Newtonsoft.Json.JsonIgnore]
        public int ReturnedPackQuantity => GetPackQuantity(false);

        /// <summary>
        /// Counts only entries that are AssetEntry instances marked as a pack or bundle, in the
        /// requested direction. OfType skips any other kind of entry.
        /// </summary>
        private int GetPackQuantity(bool isShip)
        {
            return Assets
                .OfType<AssetEntry>()
                .Count(ae => ae.IsShip == isShip && ae.IsPackOrBundle);
        }

        [Newtonsoft.Json.JsonIgnore]
        public decimal DeliveredQuantityIncludingPackedAssets => GetQuantityIncludingPackedAssets(true);

        [Newtonsoft.Json.JsonIgnore]
        public decimal ReturnedQuantityIncludingPackedAssets => GetQuantityIncludingPackedAssets(false);

        /// <summary>
        /// Charge and service lines count as one shipped unit and no returns. Asset lines add
        /// scanned entries, including their packed contents, to not-scanned entries' quantities.
        /// Hard good and unknown lines fall back to the stored actual totals.
        /// </summary>
        private decimal GetQuantityIncludingPackedAssets(bool isShip)
        {
            if (IsOrderChargeLineItem || IsServiceItemLineItem)
            {
                return isShip ? 1 : 0;
            }

            if (IsAssetLineItem)
            {
                var quantity = Assets
                    .OfType<AssetEntry>()
                    .Where(ae => ae.IsShip == isShip)
                    .Sum(ae => ae.QuantityIncludingPackedAssets);

                int notScannedAssetsQuantity = Assets
                    .OfType<NotScannedAssetEntry>()
                    .Where(ae => ae.IsShip == isShip)
                    .Sum(ae => ae.Quantity);

                return quantity + notScannedAssetsQuantity;
            }

            if (isShip)
            {
                return ActualShipQuantityTotal;
            }
            return ActualReturnQuantity;
        }

        #region Comparer

        public bool IsOrderedAndActualMatching(bool itemWithNoDeliverQuantityConsideredMatching)
        {
            // Bulk tanks are measured by volume including previous deliveries, and other lines by
            // shipped count including previous deliveries.
            var actualQuantity = IsBulkTankLineItem ? TotalVolumeDeliveredWithPrevious : TotalShipQuantityWithPrevious;
            // Shipping must match exactly, so 6 delivered against 5 ordered fails. A line with no
            // ordered ships matches only when nothing was delivered, or when the flag is set.
            var shipMatching = OrderedQuantityTotal == actualQuantity || (OrderedQuantityTotal == 0 && itemWithNoDeliverQuantityConsideredMatching);
            // Returns only need to reach the ordered count, so extra returns still match.
            var returnMatching = TotalReturnQuantityWithPrevious >= OrderedReturnQuantity;

            return shipMatching && returnMatching;
        }

        public string GetShortDescription()
        {
            string shortDescription;
            if (LineItemType == OrderLineItemTypes.Asset)
            {
                // The property pattern also null-checks ProductCode. An empty ShortDescription
                // falls back to the full Description.
                shortDescription = ProductCode is { ShortDescription: var shortDesc } && shortDesc.HasValue()
                    ? ProductCode.ShortDescription 
                    : ProductCode?.Description;
            }
            else
            {
                shortDescription = Description;
            }
            return shortDescription;
        }

        public string GetCode()
        {
            string code;
            // Same choice as DisplayName, but without the bulk tank name or line number prefix.
            switch (LineItemType)
            {
                case OrderLineItemTypes.Asset:
                    code = ProductCode.Name;
                    break;
                case OrderLineItemTypes.HardGood:
                    code = HardGoodProductCode.Name;
                    break;
                case OrderLineItemTypes.ServiceItem:
                    code = ServiceProductCode.Name;
                    break;
                case OrderLineItemTypes.Charge:
                    code = ChargeCode;
                    break;
                default:
                    code = null;
                    break;
            }

            return code;
        }

        public string GetDescription()
        {
            // GetShortDescription is passed as the fallback for Description.
            return Description.ValueOr(GetShortDescription());
        }
        #endregion
    }
}
