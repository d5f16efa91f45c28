/*
 * Manual asset entry modal. Logic sets the count, the last asset, the placeholder, the keyboard
 * mode and the button states, and reads back the typed identifier.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface IManualAssetEntryAdapter : IModalAdapter
{
    string AssetCount { set; }
    string? LastAddedAssetInfo { set; }
    bool CanShowAssetDetails { set; }
    bool EnableAddButton { set; }
    bool ShowAddButton { set; }
    /// <summary>
    /// Readable so logic can fetch the entered identifier, and writable so logic can replace it.
    /// </summary>
    string? ManuallyEnteredAssetIdentifier { get; set; }
    string? ManuallyEnteredAssetIdentifierPlaceholder { set; }
    bool IsInTagMode { set; }
    KeyboardMode SetKeyboardMode { set; }
    int EntryMaxLength { set; }
    bool CanEnterSerialNumber { set; }
    Func<Task>? ManuallyAddAsset { set; }
    Action? ToggleEntryType { set; }
    Action? AssetIdentifierChanged { set; }
    DirectionColor LastAssetColor { set; }
    /// <summary>
    /// Focus and unfocus let logic control the entry field from code.
    /// </summary>
    void FocusEntryField();
    void UnfocusEntryField();
}
