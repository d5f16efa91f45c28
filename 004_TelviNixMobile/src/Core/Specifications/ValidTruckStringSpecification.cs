using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A truck's location string; a leading "." is dropped in place and the truck is stored on the
/// scanned item.
/// </summary>
public class ValidTruckStringSpecification : BaseValidScanSpecification
{
    private readonly TruckRepository truckRepository;
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidTruckStringSpecification(TruckRepository truckRepository, PrefixValidationSpecification prefixSpecification)
    {
        this.truckRepository = truckRepository;
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (MatchesPrefix(scanned))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        scanned.Item = truckRepository.GetTruckByMId(scanned.TagValueOrDefault());
        return scanned.Item != null;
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
