/*
 * Adapts asset family collections to the generic search screen, with the data source created once
 * in the constructor. Bulk query results and single scanned items both pass through the protected
 * converter, which builds each SearchItem from the name, id and object. Cast throws on any result
 * that is not an AssetFamilyCollection, while a scanned item of another type just yields null.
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
	public class AssetFamilyCollectionSearchController : SearchController<AssetFamilyCollection>
	{
		public AssetFamilyCollectionSearchController()
		{
			DataSource = new AssetFamilyCollectionSearchDataSource();
		}

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanAssetFamilyCollection;

		public override ScanItemType ScanItemType => ScanItemType.AssetFamilyCollection;

		/// <summary>
		/// A null element in the results survives Cast and becomes a null entry in the returned
		/// list, because the converter returns null for it.
		/// </summary>
		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<AssetFamilyCollection>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var asset = scannedItem.Item as AssetFamilyCollection;

			return ConvertToSearchItem(asset);
		}

		protected override SearchItem ConvertToSearchItem(AssetFamilyCollection assetFamilyCollection)
		{
			// A scan whose Item is not an AssetFamilyCollection arrives here as null, so it
			// produces no search item.
			if (assetFamilyCollection == null)
				return null;

			return new SearchItem
			{
				DisplayText = assetFamilyCollection.Name,
				TId = assetFamilyCollection.Id,
				RawObject = assetFamilyCollection
			};
		}
	}
}
