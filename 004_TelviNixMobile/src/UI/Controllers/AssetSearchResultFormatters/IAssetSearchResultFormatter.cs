/*
 * Formats asset search results: builds warning text for a result and lists custom asset info type
 * ids to ignore.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters
{
    public interface IAssetSearchResultFormatter
    {
        string GetWarningsFor(AssetSearchResult assetSearchResult);
        IEnumerable<int> CustomAssetInfoTypesToIgnore { get; }
    }
}
