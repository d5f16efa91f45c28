/*
 * Checks an asset entry's product code name against a regex built from the device config. The
 * entry's next product code custom info (type id 1149) takes the place of the {{NextProductCode}}
 * placeholder in that pattern.
 */
using System.Text.RegularExpressions;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class MatchesNextProductCodeSpecification : ISpecification<AssetEntry>
{
    private const int NextProductCodeCustomInfoTypeId = 1149;

    private readonly DeviceConfig deviceConfig;

    public MatchesNextProductCodeSpecification()
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public ValidationResult IsSatisfiedBy(AssetEntry assetEntry)
    {
        var nextProductCodeCustomInfo = assetEntry.GetCustomAssetInfo(NextProductCodeCustomInfoTypeId);
        var nextProductCodeValue = nextProductCodeCustomInfo?.Value;

        // An entry without a value for that custom info passes.
        if (nextProductCodeValue.DoesNotHaveValue())
        {
            return ValidationResult.Valid();
        }
        
        var pattern = deviceConfig.NextProductCodeValidationPattern.Replace("{{NextProductCode}}", nextProductCodeValue);

        var validateProductCodeRegex = new Regex(pattern);

        // A missing product code is matched as an empty name, so it fails unless the pattern
        // accepts an empty string.
        var productCodeName = assetEntry.ProductCode?.Name ?? string.Empty;
        var matches = validateProductCodeRegex.Match(productCodeName);

        if (!matches.Success)
        {
            return ValidationResult.Invalid(AssetProductCodeDoesNotMatchSortProductCodeX0X1X2.FormatUsing(assetEntry.DisplayName, productCodeName, nextProductCodeValue));
        }

        return ValidationResult.Valid();
    }
}
