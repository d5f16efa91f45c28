using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A scanned week and year ("W-yyyy" or a date) whose week lies within the options' limits; the
/// week is stored on the scanned item.
/// </summary>
public class ValidScannedWeekYearSpecification : BaseValidScanSpecification
{
    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = ScannedDateParsing.DropOverridePrefix(scanned, Options?.OverridePrefix);
        var weekYear = value.ParseAsWeekYear() ?? value.ParseAsInvariantDateTime().ToWeekYear();
        if (weekYear == null || !ScannedDateParsing.IsWithinLimits(weekYear.ToDate(), Options))
        {
            return false;
        }

        scanned.Item = weekYear;
        return true;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidDate;
    }
}
