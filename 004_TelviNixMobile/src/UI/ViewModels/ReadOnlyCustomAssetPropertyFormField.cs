/*
 * Holds a custom asset property value with no update callback and no unit. Validation always
 * passes and IsSingleAssetOnlyField reports true.
 */
using System;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class ReadOnlyCustomAssetPropertyFormField : DynamicFormField
{
    public ReadOnlyCustomAssetPropertyFormField(FormField model, string? value, Action? triggerValidationAction)
        : base(model, value, null, false, null, triggerValidationAction)
    {
    }

    public override ValidationResult Validate()
    {
        return ValidationResult.Valid();
    }

    public override bool IsSingleAssetOnlyField => true;
}
