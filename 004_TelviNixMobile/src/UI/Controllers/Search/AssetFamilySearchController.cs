/*
 * Turns asset families into search rows for the search and scan screens, with the data source set
 * up once in the constructor. Query results and scanned items both reach the protected converter.
 * It maps the name to the main text and the id to TId, and adds the description as a secondary
 * line only when it has a value.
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
	public class AssetFamilySearchController : SearchController<AssetFamily>
	{
		public AssetFamilySearchController()
		{
			DataSource = new AssetFamilySearchDataSource();
		}

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanAssetFamily;

		public override ScanItemType ScanItemType => ScanItemType.AssetFamily;

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<AssetFamily>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var asset = scannedItem.Item as AssetFamily;

			return ConvertToSearchItem(asset);
		}

		protected override SearchItem ConvertToSearchItem(AssetFamily assetFamily)
		{
			if (assetFamily == null)
				return null;

			// SecondaryText is always a non-null list here. It stays empty when Description fails
			// HasValue, whereas some other controllers pass null in that case.
			var showItems = new List<string>();

			if (assetFamily.Description.HasValue())
			{
				showItems.Add(assetFamily.Description);
			}

			return new SearchItem
			{
				DisplayText = assetFamily.Name,
				SecondaryText = showItems,
				TId = assetFamily.Id,
				RawObject = assetFamily
			};
		}
	}
}
