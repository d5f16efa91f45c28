/*
 * Validates date-valued dynamic form fields. The field's text is parsed as an invariant date and
 * rejected when the field is required but has no date. When the config names another field and a
 * comparison type, the date is checked against that field's current value, which is read from the
 * current action. The validation-mode selector and the default minimum date are resolved from the
 * IoC container in the constructor, so subclasses can use them through GetDateValidationMode and
 * DefaultMinimumDate.
 */
#nullable disable
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public abstract partial class DateEntryFormField : DynamicFormField
{
    private readonly IDateValidationModeSelector dateValidationModeSelector;
    private readonly ICustomAssetInfoMinimumDate customAssetInfoMinimumDate;

    protected DateEntryFormField(
        FormField model,
        string value,
        bool hasBeenSet,
        Action<DynamicFormField> updatedAction,
        Action triggerValidationAction)
        : base(model, value, null, hasBeenSet, updatedAction, triggerValidationAction)
    {
        dateValidationModeSelector = IoC.Resolve<IDateValidationModeSelector>();
        customAssetInfoMinimumDate = IoC.Resolve<ICustomAssetInfoMinimumDate>();
    }

    /// <summary>
    /// Virtual so a subclass can supply its own minimum; by default it comes from the resolved
    /// custom asset info service.
    /// </summary>
    protected virtual DateTime DefaultMinimumDate => customAssetInfoMinimumDate.Default;

    public override ValidationResult Validate()
    {
        // A null FieldValue gives a null date, which the required check below treats as empty.
        var value = FieldValue?.ParseAsInvariantDateTime();

        if (IsRequired && !value.HasValue)
        {
            return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
        }

        // The comparison runs only when a comparison field is configured and this field has a
        // date, so an empty optional field always passes.
        if (Config.ComparisonFieldId != null && value != null)
        {
            var othFormFieldId = Config.ComparisonFieldId.Value;
            var targetDateValue = GetComparisonValueFrom(othFormFieldId);

            // If the other field is empty or yields no date, the comparison is skipped and the
            // field counts as valid.
            if (targetDateValue != null)
            {
                if (Config.ComparisonType != null)
                {
                    var othFieldName = GetLabelFor(othFormFieldId);
                    var comparisonType = (FormFieldComparisonType) Config.ComparisonType;

                    // Both checks are strict, so equal dates pass either comparison; only a date
                    // after the target fails LessThan, and only one before it fails GreaterThan.
                    if (comparisonType == FormFieldComparisonType.LessThan && value > targetDateValue)
                    {
                        return ValidationResult.Invalid(LocalizableStrings.DateEntryLessThanMessage.FormatUsing(Label, othFieldName));
                    }

                    if (comparisonType == FormFieldComparisonType.GreaterThan && value < targetDateValue)
                    {
                        return ValidationResult.Invalid(LocalizableStrings.DateEntryGreaterThanMessage.FormatUsing(Label, othFieldName));
                    }
                }
            }
        }

        // Any other comparison type, or a missing one, falls through to valid.
        return new ValidationResult { IsValid = true };
    }

    public KeypadActions KeypadAction => (KeypadActions)Config.KeypadAction.GetValueOrDefault(); // if null, none will be used which is what we want.

    protected DateValidationMode GetDateValidationMode()
    {
        return dateValidationModeSelector.GetValidationMode(Config, CustomAssetInfoTypeId);
    }

    private DateTime? GetComparisonValueFrom(int formFieldId)
    {
        var value = AppData.CurrentAction.GetDynamicFormFieldValue(formFieldId, CustomAssetInfoTypeId);
        // A null or empty value returns null, which makes Validate skip the comparison.
        if (value != null && value.HasValue())
        {
            // try UTC/Invariant value
            var utcDateTime = value.ParseAsInvariantDateTime();
            if (utcDateTime == null)
            {
                // fall back to parsing local/custom culture
                return value.ParseAsLocalDateTime();
            }
            return utcDateTime;
        }
        return null;
    }
}
