/*
 * Component for picking one asset from a list of choices. The view formats each entry with the
 * supplied formatter, reports a pick through AssetSelected and can ask the controller to validate
 * a selection first. It also supports a temporary-tag flow and an add-new action.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;

namespace TelviNix.Mobile.UI.Adapters;

public interface IChooseAssetComponentAdapter : IRequireNetworkConnectivity
{
    List<AssetSearchResult> AssetChoices { set; }
    Action<AssetSearchResult> AssetSelected { set; }
    /// <summary>
    /// Returns Task&lt;bool&gt;, so the view awaits the controller's verdict on whether the chosen
    /// asset is accepted.
    /// </summary>
    Func<AssetSearchResult, Task<bool>> ValidateAssetSelection { set; }
    Action<int> ShowAssetDetails { set; }
    AssetSearchResult SelectedAsset { set; }
    Func<Task> AddNew { set; }
    string Instruction { set; }
    IAssetSearchResultFormatter AssetFormatter { set; }
    AssetSearchResult TempTagAsset { set; }
    bool AllowToggleDeselection { set; }
    string ActionButtonText { set; }
    bool IsTempTagFlow { set; }
    string ErrorMessage { set; }
    bool AddNewEnabled { set; }
    string OldAssetsHeaderText { set; }
}
