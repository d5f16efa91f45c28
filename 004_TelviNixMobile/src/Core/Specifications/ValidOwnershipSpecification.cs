using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// An ownership by id or name; a "/" prefix is dropped in place and the ownership is stored on the
/// scanned item.
/// </summary>
public class ValidOwnershipSpecification : BaseValidScanSpecification
{
    private readonly IOwnershipRepository ownershipRepository;
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidOwnershipSpecification(IOwnershipRepository ownershipRepository, PrefixValidationSpecification prefixSpecification)
    {
        this.ownershipRepository = ownershipRepository;
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern = "^" + PrefixConstants.Ownership }))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        var value = scanned.TagValueOrDefault();
        scanned.Item = (int.TryParse(value, out var id) ? ownershipRepository.Get(id) : null)
            ?? ownershipRepository.GetAll().FirstOrDefault(o => string.Equals(o.Name, value, StringComparison.CurrentCultureIgnoreCase));
        return scanned.Item != null;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidTagErrorMessage;
    }
}
