/*
 * Modal that lists asset history rows and can show a warning message.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetHistoryAdapter : IModalAdapter
{
    List<AssetHistoryItemViewModel> Data { set; }
    string WarningMessage { set; }
}
