/*
 * Adapts a custom list search to the generic search controller: the options supply the data
 * source, view title and scan item type, and each ISelectableItem, whether it comes from a list
 * query or a scan, becomes a SearchItem through one conversion method.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CustomListSearchController : SearchController<ISelectableItem>
    {
        public CustomListSearchController(SearchOptions options) : base()
        {
            DataSource = new CustomListDataSource(options);            
            ScanViewTitle = options.Label;
            ScanItemType = options.OverrideScanItemType;
        }

        public override string ScanViewTitle {get;}
        public override ScanItemType ScanItemType {get;}

        protected override SearchItem ConvertToSearchItem(ISelectableItem item)
        {
            // A null item gives a null SearchItem. SecondaryText is a one-element list only when
            // the description HasValue, otherwise null. A missing ItemId becomes TId's default
            // value.
            if (item == null) return null;

            return new SearchItem
            {
                RawObject = item,
                DisplayText = item.ItemDisplayName,
                SecondaryText = item.ItemDescription.HasValue() ? new List<string> { item.ItemDescription } : null,
                TId = item.ItemId.GetValueOrDefault()
            };
        }

        public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
        {
            // The as cast turns a scanned item that is not an ISelectableItem into null, and the
            // conversion above passes that on as a null SearchItem.
            var selectable = scannedItem.Item as ISelectableItem;

            return ConvertToSearchItem(selectable);
        }

        public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
        {
            // Unlike the scan path, Cast throws if any result is not an ISelectableItem.
            return results.Cast<ISelectableItem>().Select(ConvertToSearchItem).ToList();
        }
    }
}
