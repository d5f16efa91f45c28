using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A serial number: a part matching the device's serial number prefix pattern at the start is
/// dropped in place, and the rest must be non-empty and match the serial number patterns.
/// </summary>
public class ValidSerialNumberSpecification : BaseValidScanSpecification
{
    private readonly DeviceConfig deviceConfig;

    public ValidSerialNumberSpecification(IDeviceConfigManager deviceConfigManager)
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

        if (deviceConfig.SerialNumberPrefixPattern.HasValue())
        {
            var prefix = Regex.Match(value, "^(?:" + deviceConfig.SerialNumberPrefixPattern + ")");
            if (prefix.Success && prefix.Length < value.Length)
            {
                value = value.Substring(prefix.Length);
                scanned.Tag.Value = value;
            }
        }

        return PatternMatching.MatchesAnyPattern(deviceConfig.SerialNumberValidationPatterns, value);
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidSerialNumberErrorMessage;
    }
}
