using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A sort barcode that holds a lot number and the next product code, split by the "lot_number" and
/// "product_code" groups of the device's lot number with product code format for sort. Both parts
/// must be valid; the product code is stored on the scanned item and the parts in its compound
/// result.
/// </summary>
public class ValidLotNumberNextProductCodeSpecificationForSort : BaseValidScanSpecification
{
    private readonly DeviceConfig deviceConfig;
    private readonly ValidLotNumberSpecification lotNumberSpecification;
    private readonly ValidProductCodeSpecification productCodeSpecification;

    public ValidLotNumberNextProductCodeSpecificationForSort(IDeviceConfigManager deviceConfigManager,
        ValidLotNumberSpecification lotNumberSpecification,
        ValidProductCodeSpecification productCodeSpecification)
    {
        deviceConfig = deviceConfigManager.Current;
        this.lotNumberSpecification = lotNumberSpecification;
        this.productCodeSpecification = productCodeSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        if (value.DoesNotHaveValue() || deviceConfig.LotNumberWithProductCodeFormatForSort.DoesNotHaveValue())
        {
            return false;
        }

        var match = Regex.Match(value, deviceConfig.LotNumberWithProductCodeFormatForSort);
        if (!match.Success)
        {
            return false;
        }

        var lotScan = ScannedItem.WithTag(match.Groups["lot_number"].Value, scanned.Tag.EntryMethod);
        var productCodeScan = ScannedItem.WithTag(match.Groups["product_code"].Value, scanned.Tag.EntryMethod);
        if (!lotNumberSpecification.IsSatisfiedBy(lotScan) || !productCodeSpecification.IsSatisfiedBy(productCodeScan))
        {
            return false;
        }

        scanned.Item = productCodeScan.Item;
        scanned.CompoundResult = new[]
        {
            new CompoundPatternResult { Type = ScanItemType.LotNumber, Value = lotScan.TagValueOrDefault() },
            new CompoundPatternResult { Type = ScanItemType.ProductCode, Value = productCodeScan.TagValueOrDefault() }
        };
        return true;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.ProductCodeLotNumberCombinationNotFoundMessage;
    }
}
