/*
 * Declares the same members as IEnterLotNumberForSortAdapter as a separate type for the container
 * variant.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterLotNumberForSortContainerAdapter : IActionAdapter
    {
        Func<Task> Scan { set; }

        string WarningMessage { set; }

        Input<string> LotNumber { set; }

        Input<string> ProductCode { set; }

        bool ShowProductCode { set; }
    }
}
