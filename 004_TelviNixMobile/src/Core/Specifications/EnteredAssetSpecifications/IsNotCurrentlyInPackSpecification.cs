/*
 * Rejects any proposed asset whose IsInPack flag is set, using a fixed message, and lets every
 * other asset pass.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

public class IsNotCurrentlyInPackSpecification
	: ISpecification<EnteredAssetData>
{
    public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		if (!enteredAssetData.ProposedAsset.IsInPack)
			return ValidationResult.Valid();

		return ValidationResult.Invalid(LocalizableStrings.CannotAddAssetInPack);
	}
}
