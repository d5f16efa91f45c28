/*
 * Checks that a proposed asset can be packed with the assets already on the action, judged against
 * only the first of those assets. With no other assets, or a first asset with no use state ID, the
 * asset passes. Otherwise the existing asset and the proposed asset must agree on whether their
 * use state is empty, meaning it has no ID or is flagged IsEmpty in the repository's use state
 * map. When both are non-empty and both carry a product code ID, the two IDs must be equal.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Extensions.NullableExtensions;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

public class IsAssetCompatibleWithOtherPackedAssetsSpecification
	: ISpecification<EnteredAssetData>
{
	private readonly BaseAction action;

    public IsAssetCompatibleWithOtherPackedAssetsSpecification(BaseAction action)
	{
		this.action = action;
    }

	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		var firstAssetFromAction = enteredAssetData.OtherAssetsOnAction?.FirstOrDefault();

		if (firstAssetFromAction == null)
			return ValidationResult.Valid();

		if (!firstAssetFromAction.UseStateId.HasValue)
			return ValidationResult.Valid();

		var proposedAsset = enteredAssetData.ProposedAsset;
		var proposedAssetIsMissingUseState = IsEmptyUseState(proposedAsset.UseStateId);
		var assetsAreMissingUseState = IsEmptyUseState(firstAssetFromAction.UseStateId);
		// Used only in the error messages: the name of map entry 1 when the existing asset's use
		// state is empty, otherwise the name of entry 2. For example, if the existing asset is
		// empty and the proposed asset is not, the flags differ and the message names entry 1.
		var targetUseState = assetsAreMissingUseState ? UseStateMap.Value[1].Name : UseStateMap.Value[2].Name;

		if (assetsAreMissingUseState != proposedAssetIsMissingUseState)
			return ValidationResult.Invalid(LocalizableStrings.PackedAssetMustHaveCompatibleUseStates.FormatUsing(targetUseState));

		var productCodeIdOfAction = firstAssetFromAction?.ProductCode?.Id;
		var productCodeIdOfAsset = proposedAsset?.ProductCode?.Id;

		// Product codes are compared only between non-empty assets, and a missing product code ID
		// on either side lets the asset pass.
		if (assetsAreMissingUseState || !productCodeIdOfAction.HasValue || !productCodeIdOfAsset.HasValue)
			return ValidationResult.Valid();
		
		if (productCodeIdOfAction != productCodeIdOfAsset)
			return ValidationResult.Invalid(LocalizableStrings.FullPackedAssetMustHaveTheSameProductCode.FormatUsing(targetUseState));

		return ValidationResult.Valid();
	}

    /// <summary>
    /// Each read builds a new Lazy, so each call resolves the repository and fetches the map again.
    /// </summary>
    private static Lazy<IDictionary<int, UseState>> UseStateMap => new(() => IoC.Resolve<UseStateRepository>().GetMap());

    /// <summary>
    /// A null ID counts as empty. Any other ID is looked up by indexer, so an ID absent from the
    /// map throws rather than returning false.
    /// </summary>
    private static bool IsEmptyUseState(int? useStateId)
        => useStateId.DoesNotHaveValue()
            || UseStateMap.Value[useStateId.Value].IsEmpty;
}
