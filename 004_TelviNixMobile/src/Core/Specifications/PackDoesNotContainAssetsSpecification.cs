/*
 * Rejects an asset search result that is a pack still holding packed assets, returning an invalid
 * result with a localized message; anything that is not a pack, or a pack with no packed assets,
 * is valid.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class PackDoesNotContainAssetsSpecification : ISpecification<AssetSearchResult>
    {
        public ValidationResult IsSatisfiedBy(AssetSearchResult assetSearchResult)
        {
            if(!assetSearchResult.IsPack)
            {
                return ValidationResult.Valid();
            }

            if(assetSearchResult.PackedAssets.Any())
            {
                return ValidationResult.Invalid(LocalizableStrings.PackContainsAssetsErrorMessage);
            }

            return ValidationResult.Valid();
        }
    }
}
