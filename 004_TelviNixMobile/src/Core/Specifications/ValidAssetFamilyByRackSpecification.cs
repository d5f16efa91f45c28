/*
 * Validates a scanned asset family against the rack in RackId, which the caller sets before use.
 * The tag value is rewritten in place when it carries the AF. prefix. The numeric ID is then
 * checked against the families fillable on that rack, and the matching family is loaded into
 * scanned.Item.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ValidAssetFamilyByRackSpecification : BaseValidScanSpecification
    {
        private readonly PrefixValidationSpecification prefixSpecification;
        private readonly RackAssetFamilyRepository rackAssetFamilyRepository;
        private readonly AssetFamilyRepository assetFamilyRepository;

        public int? RackId { private get; set; }

        public ValidAssetFamilyByRackSpecification(RackAssetFamilyRepository rackAssetFamilyRepository, AssetFamilyRepository assetFamilyRepository, PrefixValidationSpecification prefixSpecification)
        {
            this.rackAssetFamilyRepository = rackAssetFamilyRepository;
            this.assetFamilyRepository = assetFamilyRepository;
            this.prefixSpecification = prefixSpecification;
        }

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            // Without a rack nothing can be checked, so every scan fails.
            if (RackId.DoesNotHaveValue())
            {
                return false;
            }

            if (MatchesPrefix(scanned))
            {
                scanned.Tag.Value = prefixSpecification.DropPrefix(scanned.TagValueOrDefault());
            }
            // When the tag is not a number the rack check is skipped, and assetFamilyId keeps its
            // default of 0, which is then looked up below. Example: "AF.12" becomes "12" and
            // parses to 12, which must be fillable on the rack before family 12 is loaded.
            if (int.TryParse(scanned.TagValueOrDefault(), out var assetFamilyId))
            {
                if (rackAssetFamilyRepository.AssetFamilyIsForRackFilling(assetFamilyId, RackId.Value) == false)
                {
                    return false;
                }
            }            

            scanned.Item = assetFamilyRepository.Get(assetFamilyId);
            return scanned.Item != null;
        }

        public override string LocalizedErrorMessageFor(ScannedItem scanned)
        {
            return LocalizableStrings.InvalidAssetFamilyForRackErrorMessage;
        }

        public bool MatchesPrefix(ScannedItem scanned)
        {
            return prefixSpecification.IsSatisfiedBy(new PrefixValidation { Value = scanned.TagValueOrDefault(), Pattern= "^AF\\."});
        }
    }
}
