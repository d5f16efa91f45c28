/*
 * Validates an optional date against inclusive lower and upper bounds. A null date is rejected
 * unless the validator was built as optional.
 */
using System;

using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Validators;

public class DateRangeValidator : IValidator<DateTime?>
{
    private readonly DateTime minDate;
    private readonly DateTime maxDate;
    private readonly bool isOptional;

    public DateRangeValidator(DateTime? minDate = default, DateTime? maxDate = default, bool isOptional = false)
    {
        // A missing minimum becomes default(DateTime), which is DateTime.MinValue, and a missing
        // maximum becomes DateTime.MaxValue, so an omitted bound never rejects a date.
        this.minDate = minDate ?? default;
        this.maxDate = maxDate ?? DateTime.MaxValue;
        this.isOptional = isOptional;
    }

    public ValidationResult Validate(DateTime? dateTime)
    {
        if (dateTime == null)
        {
            return !isOptional ?
                ValidationResult.Invalid(LocalizableStrings.DateRequiredMessage)
                : ValidationResult.Valid();
        }

        // Strict comparisons make both bounds inclusive, so a date equal to minDate or maxDate
        // passes.
        if (dateTime < minDate)
        {
            return ValidationResult.Invalid(BuildErrorMessage(minDate, LocalizableStrings.DateEntryGreaterThanMessage));
        }

        if (dateTime > maxDate)
        {
            return ValidationResult.Invalid(BuildErrorMessage(maxDate, LocalizableStrings.DateEntryLessThanMessage));
        }

        return ValidationResult.Valid();
    }

    private static string BuildErrorMessage(DateTime? dateTime, string messageFormat)
        => messageFormat.FormatUsing(LocalizableStrings.DateEntryGenericLabel, dateTime.ToShortString());
}
