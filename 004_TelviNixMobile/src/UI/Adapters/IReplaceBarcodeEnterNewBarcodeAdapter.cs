/*
 * New barcode step. It shows the serial number, the old tag and the key fields, binds the new tag
 * input and offers tag scanning, and it takes part in online asset validation.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReplaceBarcodeEnterNewBarcodeAdapter : IActionAdapter, IOnlineAssetValidationAdapter
{
    string SerialNumber { set; }
    string OldTag { set; }
    Input<ScannedItem>? NewTag { set; }
    Func<Task>? ScanTag { set; }
    string NewTagPlaceholder { set; }
    List<(string, string)> KeyFields { set; }
}
