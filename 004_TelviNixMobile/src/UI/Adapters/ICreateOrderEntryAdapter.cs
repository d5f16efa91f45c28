/*
 * Shared base for order entry modals, showing ship and return counts, the last added asset and an
 * error message.
 */
namespace TelviNix.Mobile.UI.Adapters;

using TelviNix.Mobile.Enums;

public interface ICreateOrderEntryAdapter : IModalAdapter
{
    string ErrorMessage { set; }
    string LastAddedDetails { set; }
    string ReturnCount { set; }
    string ShipCount { set; }
    bool ShowAssetDetails { set; }
    bool ShowReturns { set; }
    /// <summary>
    /// Records whether the last added entry was a ship or a return, so the view can present it that
    /// way.
    /// </summary>
    ShipReturnMode LastAddedAssetEntryMode { set; }
    Func<Task> EditQuantity { set; }
}
