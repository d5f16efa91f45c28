/*
 * Setter-only view surface for lot-number entry: the input to bind, callbacks for scanning and
 * checking typed text, and warning and required-indicator state.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IFillEnterLotNumberAdapter : IActionAdapter
    {
        Input<ScannedItem> LotNumber { set; }

        Func<Task> ScanLotNumber { set; }

        Action<string, bool> ValidateLotNumber { set; }

        string WarningMessage { set; }

        bool ShowRequiredIndicator { set; }
    }
}
