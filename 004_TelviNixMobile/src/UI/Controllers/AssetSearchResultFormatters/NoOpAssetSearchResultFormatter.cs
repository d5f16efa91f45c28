/*
 * Formatter that returns null for warnings, and null rather than an empty sequence for the ids to
 * ignore.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;

public class NoOpAssetSearchResultFormatter: IAssetSearchResultFormatter
{
    public string? GetWarningsFor(AssetSearchResult assetSearchResult)
    {
        return null;
    }

    public IEnumerable<int> CustomAssetInfoTypesToIgnore => null!;
}
