namespace TelviNix.Mobile.Core.Validators;

/// <summary>
/// Checks that a custom asset info value is entered.
/// </summary>
public interface ICustomAssetInfoFieldRequiredValidator : ICustomAssetInfoEntryValidator
{
}
