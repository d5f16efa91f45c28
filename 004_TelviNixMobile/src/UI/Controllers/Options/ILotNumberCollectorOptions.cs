/*
 * Lot number collection options: lots with decimal quantities, and an optional quantity from other
 * line items.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public interface ILotNumberCollectorOptions : IControllerOptions
    {
        List<LotNumberWithDecimalQuantity> LotNumbersWithQuantity { get; set; }
        decimal? QuantityFromOtherLineItems { get; set; }
    }
}
