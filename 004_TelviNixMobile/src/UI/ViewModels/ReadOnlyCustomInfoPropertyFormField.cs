/*
 * Holds a custom info property value passed in at construction, with no update callback and no
 * unit. Validate always reports valid.
 */
using System;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;


public class ReadOnlyCustomInfoPropertyFormField : DynamicFormField
{
    public ReadOnlyCustomInfoPropertyFormField(FormField model, string? value, Action? triggerValidationAction)
        : base(model, value, null, false, null, triggerValidationAction)
    {
    }

    public override ValidationResult Validate()
    {
        return ValidationResult.Valid();
    }
}
