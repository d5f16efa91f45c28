/*
 * Stores a check box's state as the text "1" or "0" inside a dynamic form field. The value is
 * marked as set only when the initial text is non-empty.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class CheckBoxFormField : DynamicFormField
    {
        const string CheckedValue = "1";
        const string UncheckedValue = "0";
        
        public CheckBoxFormField(FormField model, string value, System.Action<DynamicFormField> updatedAction, System.Action triggerValidationAction) 
            : base(model, value, null, value.HasValue(), updatedAction, triggerValidationAction)
        {}
        
        public bool Checked 
        {
            get
            {
                // Reading Checked also writes a value: an empty field is filled with the
                // configured default or "0". So the first read, including one from Validate, can
                // change FieldValue.
                if (FieldValue.DoesNotHaveValue())
                {
                    FieldValue = Config.DefaultValue.HasValue() ? Config.DefaultValue : UncheckedValue;
                }

                return BoolFor(FieldValue);
            } 
            set
            {
                FieldValue = value ? CheckedValue : UncheckedValue;
                // The owner is notified only on assignment, not when the getter fills in a
                // default.
                UpdatedAction?.Invoke(this);
            } 
        }

        /// <summary>
        /// Only the exact "1" shows as true here, while BoolFor also accepts "true" in any case.
        /// </summary>
        public static string FormatValue(string fieldValue) => fieldValue == CheckedValue ? LocalizableStrings.DynamicFormDataBooleanDisplayTrue : LocalizableStrings.DynamicFormDataBooleanDisplayFalse;

        private static bool BoolFor(string value)
        {
            if (!value.HasValue())
            {
                return false;
            }

            return value == CheckedValue || value.ToLowerInvariant() == "true";
        }

        public override ValidationResult Validate()
        {
            // A required check box passes only when checked; unchecked yields the localized
            // required message naming the label.
            if (IsRequired && !Checked)
            {
                return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
            }
            return ValidationResult.Valid();
        }
    }
}
