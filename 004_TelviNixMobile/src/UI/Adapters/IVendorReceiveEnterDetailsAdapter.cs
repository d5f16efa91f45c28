/*
 * Vendor receive details screen for lot number, expiration date and purchase order. Lot number and
 * purchase order each get an input, a scan callback, a show flag and a required-indicator flag;
 * the expiration date gets only an input and a show flag.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IVendorReceiveEnterDetailsAdapter : IActionAdapter
    {
        Input<ScannedItem> LotNumber { set; }
        Func<Task> ScanLotNumber { set; }
        Action<string, bool> ValidateLotNumber { set; }
        
        Input<DateTime?> ExpirationDate { set; }

        Input<ScannedItem> PurchaseOrder { set; }
        Func<Task> ScanPurchaseOrder { set; }

        bool ShowLotNumber { set; }
        bool ShowLotNumberRequiredIndicator { set; }

        bool ShowPurchaseOrder { set; }
        bool ShowPurchaseOrderRequiredIndicator { set; }

        bool ShowExpirationDate { set; }

        string WarningMessage { set; }
    }
}
