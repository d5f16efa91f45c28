namespace TelviNix.Mobile.Core.Validators;

/// <summary>
/// Checks a custom asset info date value.
/// </summary>
public interface ICustomAssetInfoFieldDateValidator : ICustomAssetInfoEntryValidator
{
}
