/*
 * Enforces lot-number rules while filling, and applies them only when the device config says lots
 * are collected during sort and the current action is a FillAction. A plain asset's lot number is
 * taken from its NextLotNumber custom info. A container is judged by the assets inside it, each of
 * which must pass alone and share one lot number. Each lot number must be present. It must then
 * match the first selected work order that has a lot number, or else the lot assigned during sort.
 * Failing both, it must pass ValidLotNumberSpecification.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

public class IsNextLotNumberValidSpecification
	: ISpecification<EnteredAssetData>
{
	private readonly DeviceConfig deviceConfig;
	private readonly LookupRepository lookupRepository;
	private readonly ValidLotNumberSpecification validLotNumberSpecification;

    public IsNextLotNumberValidSpecification()
	{
		// Current is read once here, and this instance keeps that value for every later check.
		deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
        lookupRepository = IoC.Resolve<LookupRepository>();
        validLotNumberSpecification = IoC.Resolve<ValidLotNumberSpecification>();
    }

	public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
	{
		if (!deviceConfig.LotCollectedDuringSort)
			return ValidationResult.Valid();

        // AppData.CurrentAction is shared global state, so any action that is not a fill skips the
        // rule.
        if (AppData.CurrentAction is not FillAction fillAction)
			return ValidationResult.Valid();

		// The container's own custom info is not read; only its contained assets are checked.
		if (enteredAssetData.ProposedAsset is ContainerEntry proposedContainer)
			return ValidateProposedContainer(fillAction, proposedContainer);

        var displayName = enteredAssetData.ProposedAsset.DisplayName;
		var lotNumber = GetLotNumberFor(enteredAssetData.ProposedAsset);

        return ValidateProposedAsset(fillAction, displayName, lotNumber);
	}

	/// <summary>
	/// The lot number is read from the first NextLotNumber custom info entry; no such entry yields
	/// null.
	/// </summary>
	private static string? GetLotNumberFor(AssetEntry assetEntry)
		=> assetEntry.CustomAssetInfoProperties.FirstOrDefault(cai => cai.TypeId == CustomAssetInfoTypeIds.NextLotNumber)?.DisplayValue;

    private ValidationResult ValidateProposedContainer(FillAction fillAction, ContainerEntry proposedContainer)
    {
		// Holds the previous asset's lot number. Assets with "A1", "a1" and "B2" fail at the
		// third, because the comparison ignores case. An empty container passes.
		string? lotNumberFoundOnOtherAssets = null;

        foreach (var asset in proposedContainer.AssetsInContainer)
		{
			var targetLotNumber = GetLotNumberFor(asset);
            var result = ValidateProposedAsset(fillAction, asset.DisplayName, targetLotNumber);

			if (result.IsInvalid)
				return ValidationResult.Invalid(LocalizableStrings.CannotAddContainedAssetX0.FormatUsing(result.ErrorMessage));

			// A missing lot number was already rejected above, so targetLotNumber has a value
			// here. Matching each asset to the one before it makes all of them equal.
			if (lotNumberFoundOnOtherAssets.HasValue() && lotNumberFoundOnOtherAssets.DoesNotEqual(targetLotNumber, StringComparison.OrdinalIgnoreCase))
				return ValidationResult.Invalid(LocalizableStrings.AllContainedAssetsMustHaveTheSameLotNumberX0.FormatUsing(proposedContainer.DisplayName));

			lotNumberFoundOnOtherAssets = targetLotNumber;
        }

		return ValidationResult.Valid();
    }

	/// <summary>
	/// Precedence runs from a missing value, to a work order lot, to the lot assigned during sort,
	/// to a format check.
	/// </summary>
	private ValidationResult ValidateProposedAsset(FillAction fillAction, string assetDisplayName, string? proposedLotNumber)
	{
        if (proposedLotNumber.DoesNotHaveValue())
		{
			// The message names the action looked up by ID 95, or the default sort action name
			// when the lookup returns null.
			var nextLotNumberAction = lookupRepository.GetMobileActionById(95)?.Name
				?? LocalizableStrings.DefaultSortActionName;

            return ValidationResult.Invalid(LocalizableStrings.AssetMustHaveNextLotNumberValueX0X1.FormatUsing(assetDisplayName, nextLotNumberAction));
        }

		// Only the first selected work order with a lot number counts. Any later ones are ignored.
		var workOrderWithLotNumber = fillAction.SelectedWorkOrders.FirstOrDefault(wo => wo.LotNumber.HasValue());

		if (workOrderWithLotNumber != null)
		{
			if (workOrderWithLotNumber.LotNumber!.Equals(proposedLotNumber, StringComparison.OrdinalIgnoreCase))
				return ValidationResult.Valid();

			return ValidationResult.Invalid(LocalizableStrings.AssetLotNumberDoesNotMatchWorkOrderX0X1.FormatUsing(assetDisplayName, proposedLotNumber));
		}

		// Reached only when no selected work order has a lot number.
		if (fillAction.LotNumberAssignedDuringSort.HasValue())
		{
			if (fillAction.LotNumberAssignedDuringSort!.Equals(proposedLotNumber, StringComparison.OrdinalIgnoreCase))
				return ValidationResult.Valid();

			return ValidationResult.Invalid(LocalizableStrings.AssetLotNumberDoesNotMatchOtherAssetsX0X1X2.FormatUsing(assetDisplayName, proposedLotNumber, fillAction.LotNumberAssignedDuringSort));
		}

		// With no reference lot, the value is wrapped as a manually entered scan with the device's
		// lot prefix. Its format is then checked, and the specification's own error message is
		// returned on failure.
		var scannedAsset = ScannedItem.WithTag(proposedLotNumber, deviceConfig.LotNumberScanPrefix, EntryMethod.Manual);

		if (!validLotNumberSpecification.IsSatisfiedBy(scannedAsset))
			return ValidationResult.Invalid(validLotNumberSpecification.LocalizedErrorMessageFor(scannedAsset));

        return ValidationResult.Valid();
    }
}
