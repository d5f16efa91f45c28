/*
 * Holds decimal text entered in the local/custom culture. Reading Value parses that text and
 * returns the normalized decimal, or null when it yields none. Validate first requires a unit of
 * measure when the config names a unit type, then defers to the text-box validation.
 */
#nullable disable
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class DecimalFormField : TextBoxFormField
{
    public DecimalFormField(
        FormField model,
        string value,
        UnitOfMeasure uom,
        bool hasBeenSet,
        Action<DynamicFormField> updatedAction,
        Action triggerValidationAction)
        : base(model, value, uom, hasBeenSet, updatedAction, triggerValidationAction)
    {
    }

    public override string Value
    {
        get
        {
            var value = FieldValue?.ToCurrentCultureNullableDecimal(); // we must convert text field value internally
            if (!value.HasValue)
            {
                // Empty or non-decimal text reads back as null rather than as the raw text.
                return null;
            }

            return value.Value.Normalize();
        }

        set => FieldValue = value; // FieldValue expected to be in local/custom format.
    }

    public int? UnitOfMeasureTypeId => Config.UnitOfMeasureTypeId;

    public override ValidationResult Validate()
    {
        // This check comes before the base validation, so a missing unit is reported even when the
        // number itself is also invalid.
        if (UnitOfMeasureTypeId.HasValue && UnitOfMeasure == null)
        {
            return ValidationResult.Invalid(LocalizableStrings.UnitOfMeasureIsRequired);
        }

        return base.Validate();
    }
}
