using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

/// <summary>
/// Lets an empty container go to maintenance; a container holding anything, here or on the
/// server, is refused.
/// </summary>
public class ContainerIsEmptyForMaintenanceSpecification
	: ISpecification<EnteredAssetData>
{
	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		var asset = enteredAssetData.ProposedAsset;

		if (asset is not ContainerEntry container || (!container.HasChildren && !container.HasChildrenOnServer))
			return ValidationResult.Valid();

		return ValidationResult.Invalid(LocalizableStrings.CannotSendContainerToMaintenanceX0.FormatUsing(asset.TagForDisplay));
	}
}
