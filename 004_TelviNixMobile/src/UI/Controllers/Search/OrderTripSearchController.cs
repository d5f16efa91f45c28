/*
 * Presents order trips in the search list: the constructor sets the order-trip data source, and
 * both search results and scanned items go through one converter. Scans are not looked up. The
 * scanned item must already hold an OrderTrip object, otherwise the result is null.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search;

public class OrderTripSearchController : SearchController<OrderTrip>
{
    public OrderTripSearchController()
    {
        DataSource = new OrderTripSearchDataSource();
    }

    public override string ScanViewTitle => LocalizableStrings.ViewTitleScanTrip;

    /// <summary>
    /// The scan type is worked out from AllowAdHocTrips on every access, so changing the flag after
    /// construction takes effect the next time the type is read.
    /// </summary>
    public override ScanItemType ScanItemType => AllowAdHocTrips ? ScanItemType.OrderOrAdHocTrip : ScanItemType.OrderTrip;

    public bool AllowAdHocTrips { get; set; }

    public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
    {
        return results.Cast<OrderTrip>().Select(ConvertToSearchItem).ToList();
    }

    public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
    {
        var orderTrip = scannedItem.Item as OrderTrip;

        return ConvertToSearchItem(orderTrip);
    }

    protected override SearchItem ConvertToSearchItem(OrderTrip orderTrip)
    {
        if (orderTrip == null)
        {
            return null;
        }

        var searchItem = new SearchItem
        {
            MId = orderTrip.TripNumber,
            DisplayText = orderTrip.TripNumber,
            RawObject = orderTrip,
            Priority = Order.MapToSearchItemPriority(orderTrip.Priority)
        };

        // Ad hoc trips get one secondary line, the NoExactOrderTripMatch text formatted with the
        // trip number. Other trips get no secondary text.
        if (orderTrip.IsAdHocTrip)
        {
            searchItem.SecondaryText = new List<string>
            {
                LocalizableStrings.NoExactOrderTripMatch.FormatUsing(orderTrip.TripNumber)
            };
        }

        return searchItem;
    }
}
