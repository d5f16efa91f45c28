using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators;

/// <summary>
/// Checks that a key field value is entered.
/// </summary>
public interface IKeyFieldRequiredValidator : IValidator<KeyField>
{
}
