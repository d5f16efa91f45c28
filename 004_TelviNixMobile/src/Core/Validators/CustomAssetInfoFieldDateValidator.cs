/*
 * Validates custom asset info values of date type and leaves all other types valid. The checks run
 * in order and the first failure wins: a missing value, unparseable text, a date before the
 * configured minimum, then a date in the future.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators;

public class CustomAssetInfoFieldDateValidator : ICustomAssetInfoFieldDateValidator
{
    private readonly ICustomAssetInfoMinimumDate customAssetInfoMinimumDate;

    public CustomAssetInfoFieldDateValidator(ICustomAssetInfoMinimumDate customAssetInfoMinimumDate)
    {
        this.customAssetInfoMinimumDate = customAssetInfoMinimumDate;
    }

    public ValidationResult Validate(CustomAssetInfoField field)
    {
        return Validate(field.CustomAssetInfoType, field.Value);
    }

    public ValidationResult Validate(CustomAssetInfoType type, string value)
    {
        if (!type.IsDate())
        {
            return ValidationResult.Valid();
        }

        if (value.DoesNotHaveValue())
        {
            return ValidationResult.Invalid(LocalizableStrings.InvalidDate);
        }

        var date = Parsers.CustomAssetInfoFieldDateStringParser.Parse(value);

        if (!date.HasValue)
        {
            return ValidationResult.Invalid(LocalizableStrings.InvalidDate);
        }

        // The message shows the minimum in short date form. For example, a value one day before
        // the minimum yields the on-or-after message with that date.
        if (date.Value.IsBefore(customAssetInfoMinimumDate.Default))
        {
            return ValidationResult.Invalid(LocalizableStrings.DateMustBeOnOrAfter.FormatUsing(
                customAssetInfoMinimumDate.Default.ToShortDateString()));
        }

        if (!date.Value.IsNotInTheFuture())
        {
            return ValidationResult.Invalid(LocalizableStrings.DateCannotBeInFuture);
        }

        return ValidationResult.Valid();
    }
}
