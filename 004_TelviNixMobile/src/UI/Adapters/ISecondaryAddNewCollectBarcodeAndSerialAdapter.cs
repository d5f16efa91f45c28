/*
 * Secondary workflow step that collects a scanned tag and a serial number, each with its own scan
 * callback, plus an optional owner flag row. FocusedInput can be both read and written, so focus
 * can be queried and moved between the inputs.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISecondaryAddNewCollectBarcodeAndSerialAdapter : ISecondaryWorkflowAdapter
{
    Input<ScannedItem> Tag { set; }
    string TagPlaceholder { set; }
    Func<Task> ScanTag { set; }
    Input<string> SerialNumber { set; }
    Func<Task> ScanSerialNumber { set; }
    bool ShowSerialNumberRequiredIndicator { set; }
    bool ShowOrderItemOwnerFlag { set; }
    ISearchableRowComponentAdapter OwnerFlagRow { get; }
    EnterAssetsInputs FocusedInput { get; set; }
    string WarningMessage { set; }
}
