/*
 * Offers delivery service reason codes for search-only selection. The scan title is null, the scan
 * type None, and every scanned item converts to null. Query results become rows with the code as
 * main text and the description as the only secondary line.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class DeliveryServiceReasonCodeSearchController : SearchController<DeliveryServiceReasonCode>
	{
		public DeliveryServiceReasonCodeSearchController()
		{
			DataSource = new DeliveryServiceReasonCodeDataSource();
		}

		protected override SearchItem ConvertToSearchItem(DeliveryServiceReasonCode reasonCode)
		{
			if (reasonCode == null)
				return null;

			return new SearchItem
			{
				DisplayText = reasonCode.Code,
				SecondaryText = reasonCode.Description.HasValue() ? new List<string> { reasonCode.Description } : null,
				TId = reasonCode.Id,
				RawObject = reasonCode
			};
		}

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem) => null;
		
		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<DeliveryServiceReasonCode>().Select(ConvertToSearchItem).ToList();
		
		public override string ScanViewTitle => null;

		public override ScanItemType ScanItemType => ScanItemType.None;
	}
}
