/*
 * A lot number screen with a scannable lot input and a validation callback that takes the text and
 * a flag. It also has an optional nullable expiration date input.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterLotNumberAdapter: IActionAdapter
    {
        Input<ScannedItem> LotNumber { set; }

        Func<Task> ScanLotNumber { set; }

        Action<string, bool> ValidateLotNumber { set; }

        string WarningMessage { set; }

        bool ShowLotRequiredIndicator { set; }

        bool ShowExpirationDate { set; }

        Input<DateTime?> ExpirationDate { set; }
    }
}
