/*
 * A form field built with no value, unit or update callback, whose validation always passes.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class PageCopyFormField : DynamicFormField
{
    /// <summary>
    /// Subclasses such as UnsupportedFormField use this constructor and set Id and Config
    /// themselves.
    /// </summary>
    public PageCopyFormField()
    {

    }

    public PageCopyFormField(FormField model, Action? triggerValidationAction)
        : base(model, null, null, false, null, triggerValidationAction)
    {

    }

    public override ValidationResult Validate()
    {
        return new ValidationResult { IsValid = true };
    }
}
