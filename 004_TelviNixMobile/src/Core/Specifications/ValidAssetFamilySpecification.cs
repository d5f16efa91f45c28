using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// An asset family by id or name; an "AF." prefix is dropped in place and the family is stored on
/// the scanned item.
/// </summary>
public class ValidAssetFamilySpecification : BaseValidScanSpecification
{
    private readonly AssetFamilyRepository assetFamilyRepository;
    private readonly PrefixValidationSpecification prefixSpecification;

    public ValidAssetFamilySpecification(AssetFamilyRepository assetFamilyRepository, PrefixValidationSpecification prefixSpecification)
    {
        this.assetFamilyRepository = assetFamilyRepository;
        this.prefixSpecification = prefixSpecification;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern = "^" + PrefixConstants.AssetFamily }))
        {
            scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
        }

        var value = scanned.TagValueOrDefault();
        scanned.Item = (int.TryParse(value, out var id) ? assetFamilyRepository.Get(id) : null)
            ?? assetFamilyRepository.GetByName(value);
        return scanned.Item != null;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidAssetFamilyErrorMessage;
    }
}
