/*
 * Validates a proposed asset against an action, but only when the action already holds other
 * assets; a lone asset always passes. In that case it rejects a proposed asset with a custom
 * AssetInfo4 value, then one with missing property fields, each with its own localized message.
 * The checks look only at the proposed asset, never at the other assets.
 */
using TelviNix.Mobile.Core.GlobalProperty;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications
{
    public class IsEligibleForMaintenanceActionSpecification : ISpecification<EnteredAssetData>
    {
        public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
        {
            if (enteredAssetData.OtherAssetsOnAction.HasItems())
            {
                var proposedAsset = enteredAssetData.ProposedAsset;

                if (proposedAsset.HasCustomAssetInfoWithValue(FieldId.AssetInfo4))
                {
                    return ValidationResult.Invalid(LocalizableStrings.CannotAddStoppedAssetToActionThatHasOtherAssets);
                }

                if (proposedAsset.MissingPropertyFieldIds.HasItems())
                {
                    return ValidationResult.Invalid(LocalizableStrings.CannotAddAssetMissingRequiredPropertiesToActionThatHasOtherAssets);
                }
            }

            return ValidationResult.Valid();
        }
    }
}
