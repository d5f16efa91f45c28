/*
 * Asset identifier review component. Logic binds the tag and serial inputs and sets the
 * placeholders, required indicators and asset details.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewAssetIdentifiersComponentAdapter
{
    Input<ScannedItem>? TagInput { set; }
    string? TagPlaceholder { set; }
    Func<Task>? ScanTag { set; }
    Input<string>? SerialNumberInput { set; }
    Func<Task>? ScanSerialNumber { set; }
    bool ShowTagRequiredIndicator { set; }
    bool ShowSerialRequiredIndicator { set; }
    string? AssetTag { set; }
    bool MustScanTag { set; }
    string? SerialNumber { set; }
    List<(string, string)>? KeyFields { set; }
    /// <summary>
    /// This is the only readable member, and it lets logic learn which input currently has focus.
    /// </summary>
    EnterAssetsInputs FocusedInput { get; }
    string? ProductCode { set; }
    string? Ownership { set; }
    string? OwnedByHolder { set; }
    bool ShowOwnedByHolder { set; }
}
