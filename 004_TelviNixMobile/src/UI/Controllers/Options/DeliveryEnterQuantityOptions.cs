/*
 * Holds the quantities for one delivery line item on the quantity-entry screen, read from a
 * DeliveryAction through From. Ship, return and full-return counts are each kept as a scanned part
 * and a non-scanned part. Computed properties add those parts back together. The details of other
 * line items are held in separate full and empty lists. The summed totals carry JsonIgnore, so
 * serialized data stores only the parts and the totals are recomputed when read.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    using Actions;
    using Newtonsoft.Json;

    public class DeliveryEnterQuantityOptions : ILotNumberCollectorOptions, IControllerOptions
    {
        public OrderLineItem LineItem { get; set; }
        public bool IsBranchTransfer { get; set; }
        public int ScannedShipQuantity { get; set; }
        public int ScannedReturnQuantity { get; set; }
        public int ScannedFullReturnQuantity { get; set; }
        /// <summary>
        /// Unlike the other counts, this is a decimal, so a ship total can hold a fraction while
        /// return totals stay whole numbers.
        /// </summary>
        public decimal NonScannedShipQuantity { get; set; }
        public int NonScannedReturnQuantity { get; set; }
        public int NonScannedFullReturnQuantity { get; set; }
        public List<DecimalLine> NotScannedVolumes { get; set; }
        public List<LotNumberWithDecimalQuantity> LotNumbersWithQuantity { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, and From does not fill it or the empty-item
        /// list, so callers add to it themselves.
        /// </summary>
        public List<OrderLineItemDetails> FullLineItemsForSelectedLineItem { get; set; } = new List<OrderLineItemDetails>();
        public List<OrderLineItemDetails> EmptyLineItemsForSelectedLineItem { get; set; } = new List<OrderLineItemDetails>();
        public decimal? QuantityFromOtherLineItems { get; set; }
        public bool IsNewLine { get; set; }

        /// <summary>
        /// Int plus decimal gives a decimal, for example 3 scanned plus 1.5 non-scanned gives 4.5.
        /// </summary>
        [JsonIgnore]
        public decimal TotalShipQuantity => ScannedShipQuantity + NonScannedShipQuantity;

        [JsonIgnore]
        public int TotalReturnQuantity => ScannedReturnQuantity + NonScannedReturnQuantity;

        [JsonIgnore]
        public int TotalFullReturnQuantity => ScannedFullReturnQuantity + NonScannedFullReturnQuantity;

        public bool VolumeRequired { get; set; }

        public class OrderLineItemDetails
        {
            public OrderLineItem LineItem { get; set; }
            public int ScannedReturnQuantity { get; set; }
            public int ScannedFullReturnQuantity { get; set; }
            public int NonScannedReturnQuantity { get; set; }
            public int NonScannedFullReturnQuantity { get; set; }

            /// <summary>
            /// Copies only the return and full-return counts for the given item, so no ship
            /// quantity is kept for other line items.
            /// </summary>
            public static OrderLineItemDetails CreateFrom(OrderLineItem lineItem, DeliveryAction action)
            {
                var details = new OrderLineItemDetails
                {
                    LineItem = lineItem,
                    ScannedReturnQuantity = action.GetSerializedReturnQuantity(lineItem),
                    ScannedFullReturnQuantity = action.GetSerializedFullReturnQuantity(lineItem),
                    NonScannedReturnQuantity = action.GetNonScannedReturnQuantity(lineItem),
                    NonScannedFullReturnQuantity = action.GetNonScannedFullReturnQuantity(lineItem)
                };
                return details;
            }
        }

        /// <summary>
        /// Sets no value for QuantityFromOtherLineItems, IsNewLine, VolumeRequired or
        /// UnitPriceCurrency, so they keep their defaults until a caller assigns them.
        /// </summary>
        public static DeliveryEnterQuantityOptions From(OrderLineItem lineItem, DeliveryAction action)
        {
            // This is false when the action has no Order or the flag gives no value.
            bool priceOverride = action.Order?.IsPriceAdjustmentAllowed ?? false;
            var enterQuantityOptions = new DeliveryEnterQuantityOptions
            {
                LineItem = lineItem,
                IsBranchTransfer = action.IsBranchTransfer,
                ScannedShipQuantity = action.GetSerializedShipQuantity(lineItem),
                ScannedReturnQuantity = action.GetSerializedReturnQuantity(lineItem),
                ScannedFullReturnQuantity = action.GetSerializedFullReturnQuantity(lineItem),
                NonScannedShipQuantity = action.GetNonScannedShipQuantity(lineItem),
                NonScannedReturnQuantity = action.GetNonScannedReturnQuantity(lineItem),
                NonScannedFullReturnQuantity = action.GetNonScannedFullReturnQuantity(lineItem),
                NotScannedVolumes = GetNotScannedVolumesFor(lineItem, action),
                LotNumbersWithQuantity = action.CreateLotNumbersWithQuantity(lineItem),
                EnableUnitPriceOverride = priceOverride
            };

            return enterQuantityOptions;
        }

        private static List<DecimalLine> GetNotScannedVolumesFor(OrderLineItem lineItem, DeliveryAction action)
        {
            // Returns null rather than an empty list when either the line item or its product code
            // is missing.
            if (lineItem?.ProductCode == null)
                return null;

            var volumes = action.NotScannedVolumes;
            // Volumes are keyed by the pair of product code Id and line number, so the same
            // product on two lines keeps separate volumes. A missing key or a null map gives null.
            return volumes?.GetValueOrDefault((lineItem.ProductCode.Id, lineItem.LineNumber));
        }

        public bool EnableUnitPriceOverride { get; set; }
        public Currency UnitPriceCurrency { get; set; }
    }
}
