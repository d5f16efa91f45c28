using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators;

/// <summary>
/// Checks a key field date value.
/// </summary>
public interface IKeyFieldDateValidator : IValidator<KeyField>
{
}
