using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A product code or hard good with a lot number in one barcode, split by the "product_code" and
/// "lot_number" groups of <see cref="CompoundPattern"/>. A scan that does not fit the pattern is
/// checked as a plain product code. The product is stored on the scanned item and the parts in
/// its compound result.
/// </summary>
public abstract class BaseValidProductCodeWithLotSpecification : BaseValidScanSpecification
{
    public ProductSearchTypes ProductSearchType { get; set; } = ProductSearchTypes.ActiveProductCodes;

    /// <summary>
    /// Null skips regular product codes.
    /// </summary>
    public ValidProductCodeSpecification ProductCodeSpec { get; set; }

    /// <summary>
    /// Null skips hard goods.
    /// </summary>
    public ValidHardGoodProductCodeSpecification HardGoodProductCodeSpec { get; set; }

    protected abstract string CompoundPattern { get; }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        if (value.DoesNotHaveValue())
        {
            return false;
        }

        var match = CompoundPattern.HasValue() ? Regex.Match(value, CompoundPattern) : Match.Empty;
        var productCode = match.Success ? match.Groups["product_code"].Value : value;
        var lotNumber = match.Success ? match.Groups["lot_number"].Value : null;

        var productScan = new ScannedItem
        {
            Tag = new Tag { Value = productCode, EntryMethod = scanned.Tag.EntryMethod, TagType = scanned.Tag.TagType }
        };

        ScanItemType productType;
        if (ProductCodeSpec != null && IsProductCode(productScan))
        {
            productType = ScanItemType.ProductCode;
        }
        else if (HardGoodProductCodeSpec != null && HardGoodProductCodeSpec.IsSatisfiedBy(productScan))
        {
            productType = ScanItemType.HardGood;
        }
        else
        {
            return false;
        }

        scanned.Item = productScan.Item;
        var results = new List<CompoundPatternResult> { new CompoundPatternResult { Type = productType, Value = productScan.TagValueOrDefault() } };
        if (lotNumber.HasValue())
        {
            results.Add(new CompoundPatternResult { Type = ScanItemType.LotNumber, Value = lotNumber });
        }

        scanned.CompoundResult = results;
        return true;
    }

    private bool IsProductCode(ScannedItem productScan)
    {
        ProductCodeSpec.ProductSearchType = ProductSearchType;
        ProductCodeSpec.Options = Options;
        return ProductCodeSpec.IsSatisfiedBy(productScan);
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.UnknownProductCode;
    }
}
