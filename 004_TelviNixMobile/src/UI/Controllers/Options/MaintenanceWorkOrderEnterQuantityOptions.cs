/*
 * Bundles an order line item with its hard-good quantity and lot numbers for a quantity-entry
 * screen. From builds an instance by asking the maintenance work order action for both values.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class MaintenanceWorkOrderEnterQuantityOptions : ILotNumberCollectorOptions, IControllerOptions
    {
        #region Properties

        public List<LotNumberWithDecimalQuantity> LotNumbersWithQuantity { get; set; }

        public decimal? QuantityFromOtherLineItems { get; set; }

        public decimal HardGoodQuantity { get; set; }

        public OrderLineItem LineItem { get; set; }

        public bool IsNewLine { get; set; }

        #endregion Properties

        /// <summary>
        /// IsNewLine and QuantityFromOtherLineItems are left at false and null, so callers set them
        /// afterwards if needed. action is dereferenced directly, so a null action throws
        /// NullReferenceException.
        /// </summary>
        public static MaintenanceWorkOrderEnterQuantityOptions From(OrderLineItem lineItem, MaintenanceWorkOrderAction action)
        {
            return new MaintenanceWorkOrderEnterQuantityOptions
            {
                LineItem = lineItem,
                HardGoodQuantity = action.GetHardGoodQuantity(lineItem),
                LotNumbersWithQuantity = action.CreateLotNumbersWithQuantity(lineItem)
            };
        }
    }
}
