using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A trip number scan: a "TR" prefix is dropped in place, and any other non-empty value is taken
/// as the trip number. When the options list allowable values, the trip must be one of them.
/// </summary>
public class ValidTripSpecification : BaseValidScanSpecification
{
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidTripSpecification(PrefixValidationSpecification prefixSpecification)
    {
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (MatchesPrefix(scanned))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        var tripNumber = scanned.TagValueOrDefault();
        if (tripNumber.DoesNotHaveValue())
        {
            return false;
        }

        return Options?.AllowableValues == null || Options.AllowableValues.Any(v => string.Equals(v, tripNumber, StringComparison.OrdinalIgnoreCase));
    }

    public bool MatchesPrefix(ScannedItem scanned)
    {
        return prefixSpecification.IsSatisfiedBy(new PrefixValidation
        {
            Value = scanned.TagValueOrDefault(),
            Pattern = "^" + PrefixConstants.Trip
        });
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.TripNotFound;
    }
}
