/*
 * Checks a tag and serial number against the asset tag and ranged tracking number specifications
 * by wrapping them in a temporary asset entry stamped with the current UTC time. The tag
 * specification runs first, and the message of the first failing specification is returned.
 */
using System;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

public class NewAssetValidator : INewAssetValidator
{
    private readonly ValidAssetTagSpecification validAssetTagSpecification;
    private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification;

    public NewAssetValidator(ValidAssetTagSpecification validAssetTagSpecification,
        RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification)
    {
        this.validAssetTagSpecification = validAssetTagSpecification;
        this.rangedTrackNumRuleSpecification = rangedTrackNumRuleSpecification;
    }

    public (bool isValid, string errorMessage) ValidateTagAndSerialNumber(Tag tag, string serialNumber)
    {
        // The entry exists only for these checks and is neither stored nor returned.
        var asset = new AssetEntry
        {
            Tag = tag,
            SerialNumber = serialNumber,
            EnteredAt = DateTime.UtcNow
        };

        if (!validAssetTagSpecification.IsSatisfiedBy(asset))
        {
            return (isValid: false, errorMessage: validAssetTagSpecification.ErrorMessage);
        }

        if (!rangedTrackNumRuleSpecification.IsSatisfiedBy(asset))
        {
            return (isValid: false, errorMessage:rangedTrackNumRuleSpecification.ErrorMessage);
        }

        // A null error message means both specifications were satisfied.
        return (isValid: true, errorMessage: null);
    }
}
