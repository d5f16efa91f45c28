using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A location string; a leading "." is dropped in place and the location is stored on the scanned
/// item. <see cref="LimitToLocationTypes"/>, when set, limits the kinds of location accepted.
/// </summary>
public class ValidLocationStringSpecification : BaseValidScanSpecification
{
    private readonly LocationRepository locationRepository;
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidLocationStringSpecification(LocationRepository locationRepository, PrefixValidationSpecification prefixSpecification)
    {
        this.locationRepository = locationRepository;
        this.prefixSpecification = prefixSpecification;
    }

    public LocationType[] LimitToLocationTypes { get; set; }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (MatchesPrefix(scanned))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        var location = locationRepository.GetByMId(scanned.TagValueOrDefault(), true);
        if (location == null || (LimitToLocationTypes != null && !(location.Type.HasValue && LimitToLocationTypes.Contains(location.Type.Value))))
        {
            scanned.Item = null;
            return false;
        }

        scanned.Item = location;
        return true;
    }

    public bool MatchesPrefix(ScannedItem scanned)
    {
        return prefixSpecification.IsSatisfiedBy(new PrefixValidation
        {
            Value = scanned.TagValueOrDefault(),
            Pattern = "^" + PrefixConstants.Location
        });
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidLocationErrorMessage;
    }
}
