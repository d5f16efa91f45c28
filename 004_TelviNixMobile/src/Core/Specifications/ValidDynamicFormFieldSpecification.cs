using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A value for a dynamic form field: the field's barcode prefix (the options' override prefix) is
/// dropped in place, and the rest must be non-empty and, when the options list allowable values,
/// one of them.
/// </summary>
public class ValidDynamicFormFieldSpecification : BaseValidScanSpecification
{
    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = ScannedDateParsing.DropOverridePrefix(scanned, Options?.OverridePrefix);
        if (value.DoesNotHaveValue())
        {
            return false;
        }

        return Options?.AllowableValues == null || Options.AllowableValues.Any(v => string.Equals(v, value, StringComparison.CurrentCultureIgnoreCase));
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidTagErrorMessage;
    }
}
