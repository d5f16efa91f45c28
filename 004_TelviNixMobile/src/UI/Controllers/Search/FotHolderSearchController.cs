/*
 * Searches holders for the FOT customer scan, with the data source limited to the given ids and
 * the false flag passed as is. Scans use no holder object: the tag text becomes both MId and
 * display text. Query results show the holder's full name with its TId and MId.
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
	public class FotHolderSearchController : SearchController<Holder>
	{
		public FotHolderSearchController(IEnumerable<int> limitToIds)
		{
			DataSource = new HolderSearchDataSource(limitToIds, false);
		}

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanFotHolder;

		public override ScanItemType ScanItemType => ScanItemType.FotCustomerId;

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<Holder>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			// When the tag value fails HasValue, the scan yields null instead of a blank row.
			var mId = scannedItem.TagValueOrDefault();

			if (!mId.HasValue())
				return null;

			return new SearchItem { MId = mId, DisplayText = mId };
		}

		protected override SearchItem ConvertToSearchItem(Holder holder)
		{
			if (holder == null)
				return null;

			return new SearchItem
			{
				DisplayText = holder.FullName,
				TId = holder.TId,
				MId = holder.MId,
				RawObject = holder
			};
		}
	}
}
