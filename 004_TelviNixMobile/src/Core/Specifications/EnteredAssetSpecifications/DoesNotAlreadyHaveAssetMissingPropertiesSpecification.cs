using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

/// <summary>
/// No further asset may join an action that already holds an asset missing required properties.
/// </summary>
public class DoesNotAlreadyHaveAssetMissingPropertiesSpecification
	: ISpecification<EnteredAssetData>
{
	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		return enteredAssetData.OtherAssetsOnAction.Any(a => a.MissingPropertyFieldIds.HasItems())
			? ValidationResult.Invalid(LocalizableStrings.ActionAlreadyHasAssetWithMissingProperties)
			: ValidationResult.Valid();
	}
}
