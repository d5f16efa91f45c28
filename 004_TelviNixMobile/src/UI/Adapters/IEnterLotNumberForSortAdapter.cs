/*
 * Lot number entry for sorting, with scanning, a warning line and an optional product code input.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterLotNumberForSortAdapter : IActionAdapter
    {
        Func<Task> Scan { set; }

        string WarningMessage { set; }

        Input<string> LotNumber { set; }

        Input<string> ProductCode { set; }

        bool ShowProductCode { set; }
    }
}
