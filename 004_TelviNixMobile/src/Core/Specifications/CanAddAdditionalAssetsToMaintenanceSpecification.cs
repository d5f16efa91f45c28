/*
 * Checks whether an action can take on more assets by pooling its current assets with other
 * pending ones and rejecting the pool if it already has an asset with a value for
 * FieldId.AssetInfo4, or any asset with missing property fields.
 */
using TelviNix.Mobile.Core.GlobalProperty;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class CanAddAdditionalAssetsToMaintenanceSpecification
    {
        public ValidationResult IsSatisfiedBy(StandardMaintenanceAction action, IEnumerable<AssetEntry> otherPendingAssets)
        {
            // ToArray takes one snapshot, so both checks enumerate the same pooled assets.
            var allAssets = action.Assets.Concat(otherPendingAssets).ToArray();

            if (allAssets.AlreadyHasAssetWithValueFor(FieldId.AssetInfo4))
            {
                return ValidationResult.Invalid(LocalizableStrings.MaintenanceActionAlreadyHasStoppedAsset);
            }

            // Runs only after the AssetInfo4 rule passes, so an asset failing both rules reports
            // the first message.
            if (allAssets.Any(ae => ae.MissingPropertyFieldIds.HasItems()))
            {
                return ValidationResult.Invalid(LocalizableStrings.ActionAlreadyHasAssetWithMissingProperties);
            }

            return ValidationResult.Valid();
        }

    }
}
