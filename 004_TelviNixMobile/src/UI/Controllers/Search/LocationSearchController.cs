/*
 * Generic location search whose data source, scan title and scan type all come from the
 * constructor, so one class can serve several location pickers. The location type, optional filter
 * and limited-permission flag go straight to the data source. The filter defaults to null and the
 * flag to false. Scans and query results convert the same way, to rows with name, TId and MId.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class LocationSearchController : SearchController<Location>
	{
		public LocationSearchController(SearchLocationType searchLocationType, string scanViewTitle, ScanItemType scanItemType, string locationFilter = null, bool includeLimitedPermissionLocations = false)
		{
			DataSource = new LocationSearchDataSource(searchLocationType, locationFilter, includeLimitedPermissionLocations);

			// The get-only overrides are set here once, from the caller's values.
			ScanViewTitle = scanViewTitle;
			ScanItemType = scanItemType;
		}

		public override string ScanViewTitle { get; }

		public override ScanItemType ScanItemType { get; }

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => 
			results.Cast<Location>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var location = scannedItem.Item as Location;

			return ConvertToSearchItem(location);
		}

		protected override SearchItem ConvertToSearchItem(Location location)
		{
			if (location == null)
				return null;

			return new SearchItem
			{
				DisplayText = location.Name,
				TId = location.TId,
				MId = location.MId,
				RawObject = location
			};
		}
	}
}
