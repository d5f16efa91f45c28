using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A scanned date within the options' limits; the tag is rewritten in the dynamic form date format
/// and the date stored on the scanned item.
/// </summary>
public class ValidScannedDateSpecification : BaseValidScanSpecification
{
    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var date = ScannedDateParsing.DropOverridePrefix(scanned, Options?.OverridePrefix).ParseAsInvariantDateTime();
        if (date == null || !ScannedDateParsing.IsWithinLimits(date.Value, Options))
        {
            return false;
        }

        scanned.Tag.Value = date.Value.ToDynamicFormStringValue();
        scanned.Item = date.Value;
        return true;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidDate;
    }
}
