/*
 * Result pane for asset searches, which also lets the user open history, notes, container items or
 * the parent container for a result.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetSearchComponentAdapter
{
    /// <summary>
    /// Unlike the other three callbacks, ShowHistory takes an int rather than the whole search
    /// result.
    /// </summary>
    Func<int, Task> ShowHistory { set; }
    Func<AssetSearchResult, Task> ShowAssetNotes { set; }
    Func<AssetSearchResult, Task> ShowContainerItems { set; }
    Func<AssetSearchResult, Task> ShowParentContainer { set; }
    void ClearResults();
    List<AssetSearchResult> Results { set; }
    bool IsVolumeShown { set; }
    string Message { set; }
}
