/*
 * Searches maintenance work-order trips for the trip scan screen. Scans and query results both
 * pass through the protected converter. It keys each row by trip number, used as both MId and
 * display text with no TId, and maps the trip's priority through Order.MapToSearchItemPriority.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class MaintenanceOrderTripSearchController : SearchController<OrderTrip>
	{
		public MaintenanceOrderTripSearchController()
		{
			DataSource = new MaintenanceOrderTripSearchDataSource();
		}

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanTrip;

		public override ScanItemType ScanItemType => ScanItemType.MaintenanceWorkOrderTrip;

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<OrderTrip>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var orderTrip = scannedItem.Item as OrderTrip;

			return ConvertToSearchItem(orderTrip);
		}

		protected override SearchItem ConvertToSearchItem(OrderTrip orderTrip)
		{
			if (orderTrip == null)
				return null;

			var result = new SearchItem
			{
				MId = orderTrip.TripNumber,
				DisplayText = orderTrip.TripNumber,
				RawObject = orderTrip,
				Priority = Order.MapToSearchItemPriority(orderTrip.Priority)
			};

			// Ad hoc trips get one note line, the no-exact-match text formatted with the trip
			// number. Other trips have no secondary text.
			if (orderTrip.IsAdHocTrip)
			{
				result.SecondaryText = new List<string>()
				{
					LocalizableStrings.NoExactOrderTripMatch.FormatUsing(orderTrip.TripNumber),
				};
			}

			return result;
		}
	}
}
