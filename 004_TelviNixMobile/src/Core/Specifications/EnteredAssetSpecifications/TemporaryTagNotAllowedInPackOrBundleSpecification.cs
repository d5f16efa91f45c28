/*
 * Rejects a proposed asset whose temporary tag type is anything other than None, so temporarily
 * tagged assets cannot join a pack or bundle. The message is fixed.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications {
    public class TemporaryTagNotAllowedInPackOrBundleSpecification : ISpecification<EnteredAssetData> {
        public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData) {
            
            if (enteredAssetData.ProposedAsset.TemporaryTagType == TemporaryTagType.None) {
                return ValidationResult.Valid();
            }
            
            return ValidationResult.Invalid(LocalizableStrings.CannotAddTemporaryTaggedAssetToPackOrBundle);
        }
    }
}
