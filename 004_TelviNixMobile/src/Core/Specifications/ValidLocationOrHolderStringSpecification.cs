using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A location string or a customer id; the location or holder is stored on the scanned item. With
/// limitToBranchLocations only branch locations are accepted.
/// </summary>
public class ValidLocationOrHolderStringSpecification : BaseValidScanSpecification
{
    private readonly ValidLocationStringSpecification locationSpecification;
    private readonly ValidCustomerIdSpecification customerIdSpecification;

    public ValidLocationOrHolderStringSpecification(ValidLocationStringSpecification locationSpecification,
        ValidCustomerIdSpecification customerIdSpecification,
        bool limitToBranchLocations)
    {
        this.locationSpecification = locationSpecification;
        this.customerIdSpecification = customerIdSpecification;
        if (limitToBranchLocations)
        {
            this.locationSpecification.LimitToLocationTypes = new[] { LocationType.Branch };
        }
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var original = ScannedItem.Clone(scanned);
        if (locationSpecification.IsSatisfiedBy(scanned))
        {
            return true;
        }

        scanned.Tag = original.Tag;
        return customerIdSpecification.IsSatisfiedBy(scanned);
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidLocationErrorMessage;
    }
}
