using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A pressure value; a "P." prefix is dropped in place and the pressure, a decimal, is stored on
/// the scanned item.
/// </summary>
public class ValidPressureSpecification : BaseValidScanSpecification
{
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidPressureSpecification(PrefixValidationSpecification prefixSpecification)
    {
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (MatchesPrefix(scanned))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        var pressure = scanned.TagValueOrDefault().ToNullableDecimal();
        scanned.Item = pressure;
        return pressure.HasValue;
    }

    public bool MatchesPrefix(ScannedItem scanned)
    {
        return prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern = "^" + PrefixConstants.Pressure });
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidTagErrorMessage;
    }
}
