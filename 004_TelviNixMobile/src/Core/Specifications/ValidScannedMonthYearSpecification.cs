using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A scanned month and year ("M-yyyy" or a date) whose month lies within the options' limits; the
/// month is stored on the scanned item.
/// </summary>
public class ValidScannedMonthYearSpecification : BaseValidScanSpecification
{
    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = ScannedDateParsing.DropOverridePrefix(scanned, Options?.OverridePrefix);
        var monthYear = value.ParseAsMonthYear() ?? value.ParseAsInvariantDateTime().ToMonthYear();
        if (monthYear == null || !ScannedDateParsing.IsWithinLimits(monthYear.ToDate(), Options))
        {
            return false;
        }

        scanned.Item = monthYear;
        return true;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidDate;
    }
}
