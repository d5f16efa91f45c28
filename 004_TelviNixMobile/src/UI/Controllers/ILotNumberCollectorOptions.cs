/*
 * Holds lot numbers with their decimal quantities as a settable list on controller options.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface ILotNumberCollectorOptions : IControllerOptions
    {
        List<LotNumberWithDecimalQuantity> LotNumbersWithQuantity { get; set; }
    }
}
