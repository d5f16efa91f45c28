/*
 * Decides whether a key field action can edit an asset search result. Container status is checked
 * first, then bundle status, so a result flagged as both is judged only by container support.
 * Anything else counts as a regular asset, and its rejection message comes from the action.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Validators
{
    public class KeyFieldActionAssetCompatibilityValidator
    {
        private readonly KeyFieldAction action;

        public KeyFieldActionAssetCompatibilityValidator(KeyFieldAction action)
        {
            this.action = action;
        }

        public ValidationResult IsAssetCompatibleWithAction(AssetSearchResult assetSearchResult)
        {
            if (assetSearchResult.IsContainer)
            {
                return action.SupportsContainers
                    ? ValidationResult.Valid()
                    : ValidationResult.Invalid(LocalizableStrings.CannotEditContainerMessage);
            }

            if (assetSearchResult.IsBundle)
            {
                return action.SupportsBundles
                    ? ValidationResult.Valid()
                    : ValidationResult.Invalid(LocalizableStrings.CannotEditBundleMessage);
            }

            return action.SupportsRegularAssets
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(action.CannotEditRegularAssetMessage);
        }
    }
}
