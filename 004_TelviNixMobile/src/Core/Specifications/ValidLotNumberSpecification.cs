using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A lot number: the device's lot number scan prefix is dropped in place, and the rest must be
/// non-empty and match the lot number validation patterns.
/// </summary>
public class ValidLotNumberSpecification : BaseValidScanSpecification
{
    private readonly DeviceConfig deviceConfig;

    public ValidLotNumberSpecification(IDeviceConfigManager deviceConfigManager)
    {
        deviceConfig = deviceConfigManager.Current;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        if (value.DoesNotHaveValue())
        {
            return false;
        }

        var prefix = deviceConfig.LotNumberScanPrefix;
        if (prefix.HasValue() && value.Length > prefix.Length && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            value = value.Substring(prefix.Length);
            scanned.Tag.Value = value;
        }

        return PatternMatching.MatchesAnyPattern(deviceConfig.LotNumberValidationPatterns, value);
    }

    /// <summary>
    /// Whether the config requires a lot number for the product code, as for
    /// <see cref="LotNumberConfig"/>.
    /// </summary>
    public bool IsRequiredByConfig(ProductCode productCode)
    {
        return LotNumberConfig.IsRequiredByConfig(productCode, deviceConfig);
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidLotNumberErrorMessage;
    }
}
