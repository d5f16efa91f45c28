/*
 * Validates custom asset info fields through the generic validator, and also checks a raw text
 * value against a given custom asset info type.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators;

public interface ICustomAssetInfoEntryValidator : IValidator<CustomAssetInfoField>
{
    ValidationResult Validate(CustomAssetInfoType type, string value);
}
