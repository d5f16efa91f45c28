/*
 * Lists ownerships, optionally narrowed by a set of ids and an ownership type that are passed
 * straight to the data source. Search results and scans share one converter. A scan yields an item
 * only when the scanned object is already an Ownership, otherwise the result is null.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search;

public class OwnershipSearchController : SearchController<Ownership>
{
    /// <summary>
    /// limitToType defaults to null and is forwarded as is. The data source decides what a null or
    /// empty limit means.
    /// </summary>
    public OwnershipSearchController(IEnumerable<int> limitToIds, OwnershipTypes? limitToType = null)
    {
        DataSource = new OwnershipSearchDataSource(limitToIds, limitToType);
    }

    public override string ScanViewTitle => LocalizableStrings.ViewTitleScanOwnership;
    public override ScanItemType ScanItemType => ScanItemType.Ownership;

    public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
    {
        return results.Cast<Ownership>().Select(ConvertToSearchItem).ToList();
    }

    public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
    {
        var tagValue = scannedItem.Item as Ownership;

        return ConvertToSearchItem(tagValue);
    }

    protected override SearchItem ConvertToSearchItem(Ownership ownership)
    {
        if (ownership == null)
        {
            return null;
        }

        return new SearchItem
        {
            DisplayText = ownership.Name,
            TId = ownership.Id,
            RawObject = ownership
        };
    }
}
