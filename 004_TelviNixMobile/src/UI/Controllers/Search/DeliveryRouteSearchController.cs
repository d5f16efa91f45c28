/*
 * Lists delivery routes for selection, with results bounded by the branch location id handed to
 * the data source; a null id is passed through unchanged. The title is null and the scan type
 * None, yet a scanned item whose Item is a DeliveryRoute is still converted.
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
	public class DeliveryRouteSearchController : SearchController<DeliveryRoute>
	{
		public DeliveryRouteSearchController(int? branchLocationId)
		{
			DataSource = new DeliveryRouteSearchDataSource(branchLocationId);
		}

		public override string ScanViewTitle => null;

		public override ScanItemType ScanItemType => ScanItemType.None;

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<DeliveryRoute>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var route = scannedItem.Item as DeliveryRoute;

			return ConvertToSearchItem(route);
		}

		/// <summary>
		/// Only name, id and the route itself are carried, and no secondary text is set.
		/// </summary>
		protected override SearchItem ConvertToSearchItem(DeliveryRoute deliveryRoute)
		{
			if (deliveryRoute == null)
				return null;

			return new SearchItem
			{
				DisplayText = deliveryRoute.Name,
				TId = deliveryRoute.Id,
				RawObject = deliveryRoute
			};
		}
	}
}
