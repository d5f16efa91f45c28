/*
 * Component holding the tag and serial number inputs along with their scan actions. The controller
 * enables or hides each field, marks them as required and decides whether scanning is allowed.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectBarcodeAndSerialComponentAdapter : IRequireNetworkConnectivity
{
    Input<ScannedItem> TagInput { set; }
    string TagPlaceholder { set; }
    Func<Task> ScanTag { set; }
    Input<string> SerialNumberInput { set; }
    Func<Task> ScanSerialNumber { set; }
    /// <summary>
    /// FocusedInput has both get and set, so the controller can read which input currently has
    /// focus and move focus itself.
    /// </summary>
    EnterAssetsInputs FocusedInput { get; set; }
    public bool TagEnabled { set; }
    bool SerialNumberEnabled { set; }
    bool AllowScans { set; }
    bool MustScanTag { set; }
    bool TagHidden { set; }
    bool ShowTagRequiredIndicator { set; }
    bool ShowSerialNumberRequiredIndicator { set; }
}
