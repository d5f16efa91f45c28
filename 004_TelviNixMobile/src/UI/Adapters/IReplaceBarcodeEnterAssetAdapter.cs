/*
 * Asset step for replacing a barcode. It has tag and serial inputs, each with an enable flag, plus
 * a scan-tag callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReplaceBarcodeEnterAssetAdapter : IActionAdapter
{
    Input<ScannedItem>? Tag { set; }
    Func<Task>? ScanTag { set; }
    bool CanEnterTag { set; }
    Input<string>? SerialNumber { set; }
    bool CanEnterSerialNumber { set; }
}
