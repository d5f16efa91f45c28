/*
 * Resolves a scanned tag to an asset family collection. An AC. prefix is first stripped from the
 * tag in place. The first collection whose ID text equals the tag, ignoring case under the current
 * culture, becomes scanned.Item, and success means one was found.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ValidAssetFamilyCollectionSpecification : BaseValidScanSpecification
    {
        private readonly PrefixValidationSpecification prefixSpecification;
        private readonly AssetFamilyCollectionRepository repository;

        public ValidAssetFamilyCollectionSpecification(AssetFamilyCollectionRepository repository, PrefixValidationSpecification prefixSpecification)
        {
            this.repository = repository;
            this.prefixSpecification = prefixSpecification;
        }

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            if (MatchesPrefix(scanned))
            {
                scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
            }

            // Every collection is loaded and compared on each call. For example, "AC.7" becomes
            // "7" and matches the collection whose Id prints as 7.
            scanned.Item = repository.GetAll().FirstOrDefault(l => l.Id.ToString().Equals(scanned.TagValueOrDefault(), System.StringComparison.CurrentCultureIgnoreCase));
            return scanned.Item != null;
        }

        public override string LocalizedErrorMessageFor(ScannedItem scanned)
        {
            return LocalizableStrings.InvalidAssetFamilyErrorMessage;
        }

        public bool MatchesPrefix(ScannedItem scanned)
        {
            return prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern = "^AC\\." });
        }
    }
}
