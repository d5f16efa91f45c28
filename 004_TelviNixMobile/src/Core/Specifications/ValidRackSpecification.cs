using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A rack id; an "RN." prefix is dropped in place and the rack is stored on the scanned item.
/// </summary>
public class ValidRackSpecification : BaseValidScanSpecification
{
    private readonly RackRepository rackRepository;
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidRackSpecification(RackRepository rackRepository, PrefixValidationSpecification prefixSpecification)
    {
        this.rackRepository = rackRepository;
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (MatchesPrefix(scanned))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        scanned.Item = int.TryParse(scanned.TagValueOrDefault(), out var rackId) ? rackRepository.Get(rackId) : null;
        return scanned.Item != null;
    }

    public bool MatchesPrefix(ScannedItem scanned)
    {
        return prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern = "^" + PrefixConstants.Rack });
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.ValidRackRequired;
    }
}
