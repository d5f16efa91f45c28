/*
 * Validates a date key field with a fixed chain of checks and returns at the first failure. The
 * checks run in order: empty value, text that will not parse, a date before the configured
 * minimum, then a date in the future.
 */
using TelviNix.Mobile.Core.Parsers;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators
{
    public class KeyFieldDateValidator : IKeyFieldDateValidator
    {
        private readonly IKeyFieldDateStringParser keyFieldDateStringParser;
        private readonly ICustomAssetInfoMinimumDate customAssetInfoMinimumDate;

        public KeyFieldDateValidator(IKeyFieldDateStringParser keyFieldDateStringParser, ICustomAssetInfoMinimumDate customAssetInfoMinimumDate)
        {
            this.keyFieldDateStringParser = keyFieldDateStringParser;
            this.customAssetInfoMinimumDate = customAssetInfoMinimumDate;
        }

        public ValidationResult Validate(KeyField keyField)
        {
            // A field that is not a date passes at once, so this validator is harmless when handed
            // another field type.
            if (!keyField.IsDate()) return ValidationResult.Valid();

            // An empty value gets the same invalid-date message as text that fails to parse.
            if (keyField.Value.DoesNotHaveValue()) return ValidationResult.Invalid(LocalizableStrings.InvalidDate);

            var date = keyFieldDateStringParser.Parse(keyField);

            if (!date.HasValue) return ValidationResult.Invalid(LocalizableStrings.InvalidDate);

            // The minimum comes from the injected minimum-date source, and the message shows it as
            // a short date string.
            if (date.Value.IsBefore(customAssetInfoMinimumDate.Default))
            {
                return ValidationResult.Invalid(LocalizableStrings.DateMustBeOnOrAfter.FormatUsing(customAssetInfoMinimumDate.Default.ToShortDateString()));
            }

            if (!date.Value.IsNotInTheFuture())
            {
                return ValidationResult.Invalid(LocalizableStrings.DateCannotBeInFuture);
            }

            return ValidationResult.Valid();
        }
    }
}
