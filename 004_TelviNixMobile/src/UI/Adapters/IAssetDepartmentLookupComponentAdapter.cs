/*
 * Result pane for department lookups, holding a results list, a message and a call that clears the
 * results.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetDepartmentLookupComponentAdapter
{
    void ClearResults();
    List<AssetSearchResult> Results { set; }
    string Message { set; }
}
