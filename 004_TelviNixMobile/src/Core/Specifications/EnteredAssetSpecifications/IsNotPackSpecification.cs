/*
 * Rejects maintenance on a proposed asset that is a pack still holding assets. The message reports
 * the tag and the number of assets in the pack.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

public class IsNotPackSpecification
	: ISpecification<EnteredAssetData>
{
	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		var asset = enteredAssetData.ProposedAsset;

		// An asset flagged IsPack that is not a PackEntry passes, and so does a pack with no
		// assets.
		if (!asset.IsPack || asset is not PackEntry pack || pack.AssetsInPack.Count == 0)
			return ValidationResult.Valid();

		return ValidationResult.Invalid(LocalizableStrings.CannotPerformMaintenanceOnPackX0X1.FormatUsing(asset.TagForDisplay, pack.AssetsInPack.Count));
	}
}
