using TelviNix.Mobile.Core.GlobalProperty;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

/// <summary>
/// No further asset may join an action that already holds a stopped asset.
/// </summary>
public class DoesNotAlreadyHaveStoppedAssetSpecification
	: ISpecification<EnteredAssetData>
{
	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		return enteredAssetData.OtherAssetsOnAction.AlreadyHasAssetWithValueFor(FieldId.AssetInfo4)
			? ValidationResult.Invalid(LocalizableStrings.MaintenanceActionAlreadyHasStoppedAsset)
			: ValidationResult.Valid();
	}
}
