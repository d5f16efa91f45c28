/*
 * Fails any custom asset info value that is empty, and puts the type's name into the localized
 * required message. The type plays no other part.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Validators;

public class CustomAssetInfoFieldRequiredValidator : ICustomAssetInfoFieldRequiredValidator
{
    public ValidationResult Validate(CustomAssetInfoField field)
    {
        return Validate(field.CustomAssetInfoType, field.Value);
    }

    public ValidationResult Validate(CustomAssetInfoType type, string value)
    {
        return value.DoesNotHaveValue()
            ? ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(type.Name))
            : ValidationResult.Valid();
    }
}
