/*
 * Holds free text in FieldValue, reached through Value. A required field fails validation when the
 * text has no value.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class RecordNoteFormField : DynamicFormField
{
    /// <summary>
    /// updatedAction is not given to the base constructor. It is assigned in the body, after base
    /// construction.
    /// </summary>
    public RecordNoteFormField(FormField model, string? value, bool hasBeenSet, Action<DynamicFormField>? updatedAction, Action triggerValidationAction) 
        : base(model, value, null, hasBeenSet, null, triggerValidationAction)
    {
        UpdatedAction = updatedAction;
    }

    public string? Value { get => FieldValue; set => FieldValue = value; }

    public override ValidationResult Validate()
    {
        if (IsRequired && FieldValue.DoesNotHaveValue())
        {
            return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
        }

        return ValidationResult.Valid();
    }
}
