/*
 * Classifies a scanned item as a rack, the asset families for a rack, a pressure reading or an
 * unknown item by trying each sub-specification's prefix in turn. The first prefix that matches
 * decides the outcome: if that specification's full check passes, the scan gets a single compound
 * result of that type, otherwise its localized error is kept for LocalizedErrorMessageFor. RackId
 * is forwarded to the asset-family check, and pressure is only considered while
 * ShouldValidatePressure is true.
 */
using TelviNix.Mobile.Models;

using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications
{
    public class RackInfoItemSpecification : BaseValidScanSpecification
    {
        readonly ValidRackSpecification validRackSpecification;

        readonly ValidAssetFamilyByRackSpecification validAssetFamilyByRackSpecification;

        readonly ValidPressureSpecification validPressureSpecification;

        public RackInfoItemSpecification(ValidRackSpecification validRackSpecification, ValidAssetFamilyByRackSpecification validAssetFamilyByRackSpecification, ValidPressureSpecification validPressureSpecification)
        {
            this.validRackSpecification = validRackSpecification;
            this.validAssetFamilyByRackSpecification = validAssetFamilyByRackSpecification;
            this.validPressureSpecification = validPressureSpecification;
        }

        public bool ShouldValidatePressure { private get; set; }

        public int? RackId
        {
            set => validAssetFamilyByRackSpecification.RackId = value;
        }

        string errorMessage;

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            // Cleared on each call so that a message from an earlier failed scan is not reported
            // for this one.
            errorMessage = null;

            if(validRackSpecification.MatchesPrefix(scanned))
            {
                if(validRackSpecification.IsSatisfiedBy(scanned))
                {
                    return ToResult(scanned, ScanItemType.Rack);
                }

                errorMessage = validRackSpecification.LocalizedErrorMessageFor(scanned);

                return false;
            }

            if(validAssetFamilyByRackSpecification.MatchesPrefix(scanned))
            {
                if(validAssetFamilyByRackSpecification.IsSatisfiedBy(scanned))
                {
                    return ToResult(scanned, ScanItemType.AssetFamiliesForRack);
                }

                errorMessage = validAssetFamilyByRackSpecification.LocalizedErrorMessageFor(scanned);

                return false;
            }

            if(ShouldValidatePressure && validPressureSpecification.MatchesPrefix(scanned))
            {
                if(validPressureSpecification.IsSatisfiedBy(scanned))
                {
                    return ToResult(scanned, ScanItemType.Pressure);
                }

                errorMessage = validPressureSpecification.LocalizedErrorMessageFor(scanned);

                return false;
            }

            // A tag that matches no prefix is still accepted, typed as UnknownItem.
            return ToResult(scanned, ScanItemType.UnknownItem);
        }

        bool ToResult(ScannedItem scanned, ScanItemType scanType)
        {
            // The whole tag value becomes the one compound result, replacing any earlier
            // CompoundResult on the scan.
            scanned.CompoundResult = new CompoundPatternResult[] { new CompoundPatternResult { Value = scanned.TagValueOrDefault(), Type = scanType } };

            return true;
        }

        public override string LocalizedErrorMessageFor(ScannedItem scanned)
        {
            // Falls back to the unknown-tag title when the last IsSatisfiedBy call set no error,
            // for example after a success.
            return errorMessage ?? UnknownTagTitle;
        }
    }
}
