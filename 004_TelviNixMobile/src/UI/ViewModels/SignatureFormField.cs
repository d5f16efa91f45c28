/*
 * Stores a signature as plain JSON in FieldValue and exposes it as a typed SignatureData. The
 * field counts as set when it arrives with a value.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class SignatureFormField : DynamicFormField
{
    public SignatureFormField(FormField model, string? value, Action<DynamicFormField> updatedAction, Action? triggerValidationAction)
        : base(model, value, null, value.HasValue(), updatedAction, triggerValidationAction)
    {
    }

    /// <summary>
    /// Gets or sets the signature data, stored in the field value as plain JSON.
    /// </summary>
    public SignatureData? SignatureData
    {
        // The result is rebuilt from the JSON string on each read. Changing a returned object
        // alters FieldValue only once it is assigned back.
        get => FieldValue.DeserializeFromPlainJson<SignatureData>(); 
        set => FieldValue = value.ToPlainJson(); 
    }

    public override ValidationResult Validate()
    {
        // Only a null FieldValue fails the required check, so any stored string passes.
        if (IsRequired && FieldValue == null)
        {
            return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
        }

        return ValidationResult.Valid();
    }
}
