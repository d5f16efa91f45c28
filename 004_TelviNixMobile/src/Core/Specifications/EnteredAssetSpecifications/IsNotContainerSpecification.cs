/*
 * Rejects a proposed asset that is a ContainerEntry, naming its display tag in the message, and
 * lets every other asset pass.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

public class IsNotContainerSpecification
	: ISpecification<EnteredAssetData>
{
	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		var asset = enteredAssetData.ProposedAsset;

		if (asset is not ContainerEntry container)
			return ValidationResult.Valid();

		return ValidationResult.Invalid(LocalizableStrings.CannotSendContainerToMaintenanceX0.FormatUsing(asset.TagForDisplay));
	}
}
