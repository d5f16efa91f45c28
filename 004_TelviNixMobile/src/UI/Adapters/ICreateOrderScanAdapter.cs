/*
 * Scanning entry for orders, which combines the order entry base with the barcode scanner and adds
 * ship or return mode.
 */
namespace TelviNix.Mobile.UI.Adapters;

using TelviNix.Mobile.Enums;

public interface ICreateOrderScanAdapter : ICreateOrderEntryAdapter, IBarcodeScannerAdapter
{
    ShipReturnMode EntryMode { set; }
    Action<ShipReturnMode> SetEntryMode { set; }
    Func<Task> KeyIn { set; }
}
