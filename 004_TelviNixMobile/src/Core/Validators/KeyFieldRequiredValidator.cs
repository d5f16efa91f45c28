/*
 * Rejects a key field whose value is empty and puts the field's label into the message; any
 * non-empty value passes.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators
{
    public class KeyFieldRequiredValidator : IKeyFieldRequiredValidator
    {
        public ValidationResult Validate(KeyField keyField)
        {
            if (keyField.Value.DoesNotHaveValue()) return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(keyField.Label));

            return ValidationResult.Valid();
        }
    }
}
