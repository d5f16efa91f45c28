/*
 * Searches the asset families of one rack. The constructor hands the rack id to a rack-specific
 * data source, and listed or scanned families become SearchItems showing name, description and Id.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class RackAssetFamilySearchController : SearchController<AssetFamily>
    {
        public RackAssetFamilySearchController(int? rackId)
        {
            DataSource = new RackAssetFamilySearchDataSource(rackId);
        }

        public override string ScanViewTitle => LocalizableStrings.ViewTitleScanAssetFamily;

        /// <summary>
        /// Scans are checked as AssetFamiliesForRack. UnknownItemValidate is not overridden, so the
        /// base throws NotSupportedException for it.
        /// </summary>
        public override ScanItemType ScanItemType => ScanItemType.AssetFamiliesForRack;

        public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
        {
            return results.Cast<AssetFamily>().Select(ConvertToSearchItem).ToList();
        }

        public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
        {
            // A scanned item that is not an AssetFamily becomes null through the as cast, and the
            // overload below then returns null.
            var assetFamily = scannedItem.Item as AssetFamily;
            return ConvertToSearchItem(assetFamily);
        }

        protected override SearchItem ConvertToSearchItem(AssetFamily assetFamily)
        {
            if (assetFamily == null)
            {
                return null;
            }

            var searchItemSecondaryText = new List<string>();
            // Without a description, SecondaryText is an empty list rather than null.
            if (assetFamily.Description.HasValue())
            {
                searchItemSecondaryText.Add(assetFamily.Description);
            }

            return new SearchItem
            {
                DisplayText = assetFamily.Name,
                SecondaryText = searchItemSecondaryText,
                TId = assetFamily.Id,
                RawObject = assetFamily
            };
        }
    }
}
