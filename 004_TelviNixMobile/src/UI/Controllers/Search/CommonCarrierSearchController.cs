/*
 * Maps common carriers to search rows, with the carrier name as display text and the id as TId.
 * Scans and query results both go through the protected converter. It also accepts any free-typed
 * value as an unknown item, because validation always passes.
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
	public class CommonCarrierSearchController : SearchController<CommonCarrier>
	{
		public CommonCarrierSearchController()
		{
			DataSource = new CommonCarrierSearchDataSource();
		}

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<CommonCarrier>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var commonCarrier = scannedItem.Item as CommonCarrier;

			return ConvertToSearchItem(commonCarrier);
		}

		protected override SearchItem ConvertToSearchItem(CommonCarrier commonCarrier)
		{
			if (commonCarrier == null)
				return null;

			var result = new SearchItem
			{
				DisplayText = commonCarrier.CarrierName,
				TId = commonCarrier.Id,
				RawObject = commonCarrier
			};

			// When IsUnknownItem is true, the carrier name is copied into MId, so the entered text
			// stays the row's identifier.
			if (result.IsUnknownItem)
			{
				result.MId = commonCarrier.CarrierName;
			}

			return result;
		}

		/// <summary>
		/// Every typed value is accepted, which is why the invalid-item message below is an empty
		/// string.
		/// </summary>
		public override bool UnknownItemValidate(string value) => true;

		public override string InvalidUnknownItemMessage => string.Empty;

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanCommonCarrier;

		public override ScanItemType ScanItemType => ScanItemType.CommonCarrier;
	}
}
