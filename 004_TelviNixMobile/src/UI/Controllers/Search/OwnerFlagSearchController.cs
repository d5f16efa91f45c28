/*
 * Turns owner flags from the owner-flag data source into search list items, keyed by id and
 * labelled by accounting code. Scanning is switched off: the scan type is None, and a scanned item
 * always converts to null.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search;

public class OwnerFlagSearchController : SearchController<OrderItemOwnerFlag>
{
    public OwnerFlagSearchController()
    {
        DataSource = new OwnerFlagSearchDataSource();
    }

    public override string ScanViewTitle => null;
    public override ScanItemType ScanItemType => ScanItemType.None;

    public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
    {
        return results.Cast<OrderItemOwnerFlag>().Select(ConvertToSearchItem).ToList();
    }

    public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
    {
        return null;
    }

    protected override SearchItem ConvertToSearchItem(OrderItemOwnerFlag ownerFlag)
    {
        if (ownerFlag == null)
        {
            return null;
        }

        // When the description fails HasValue, SecondaryText stays null instead of becoming an
        // empty list.
        return new SearchItem
        {
            DisplayText = ownerFlag.AccountingCode,
            SecondaryText = ownerFlag.Description.HasValue() ? new List<string> { ownerFlag.Description } : null,
            TId = ownerFlag.Id,
            RawObject = ownerFlag
        };
    }
}
