/*
 * Manual asset entry for orders, where the user types a tag or a product code. The controller
 * switches between the two modes and sets keyboard mode and maximum length.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICreateOrderManualAssetEntryAdapter :
    ICreateOrderEntryAdapter
{
    bool EnableButtons { set; }
    string ManuallyEnteredIdentifier { get; set; }
    string ManuallyEnteredAssetIdentifierPlaceholder { set; }
    bool IsInTagMode { set; }
    bool IsInProductCodeMode { set; }
    KeyboardMode SetKeyboardMode { set; }
    int EntryMaxLength { set; }
    /// <summary>
    /// Receives whether the entry is a ship or a return and adds the typed asset asynchronously.
    /// </summary>
    Func<ShipReturnMode, Task> ManuallyAddAsset { set; }
    Action ToggleEntryType { set; }
    Action AssetIdentifierChanged { set; }
    void FocusEntryField();
}
