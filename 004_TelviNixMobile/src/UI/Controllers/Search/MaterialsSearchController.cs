/*
 * Adapts material codes to the generic search list: the constructor installs a material-code data
 * source, and both list results and scanned tags go through one converter that builds the display
 * items. A scan is resolved by searching the data source with the tag value and taking the first
 * match, so scans and typed searches share the same lookup.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search;

public class MaterialsSearchController : SearchController<MaterialCode>
{
    public MaterialsSearchController()
    {
        DataSource = new MaterialCodeSearchDataSource();
    }

    public override string ScanViewTitle => LocalizableStrings.ViewTitleScanMaterial;
    public override ScanItemType ScanItemType => ScanItemType.Any;

    public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
    {
        return results.Cast<MaterialCode>().Select(ConvertToSearchItem).ToList();
    }

    /// <summary>
    /// Returns null when the tag value matches nothing, because FirstOrDefault then yields null and
    /// the converter passes null straight through.
    /// </summary>
    public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
    {
        var tagValue = scannedItem.TagValueOrDefault();
        var code = DataSource.Search(tagValue, null).FirstOrDefault();

        return ConvertToSearchItem(code);
    }

    protected override SearchItem ConvertToSearchItem(MaterialCode code)
    {
        if (code == null)
        {
            return null;
        }

        var secondaryText = new List<string>();

        if (code.Description.HasValue())
        {
            secondaryText.Add(code.Description);
        }

        return new SearchItem
        {
            DisplayText = code.Name, SecondaryText = secondaryText, TId = code.Id, RawObject = code
        };
    }
}
