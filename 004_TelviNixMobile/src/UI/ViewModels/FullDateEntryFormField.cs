#nullable disable
using System.Globalization;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// Day, month and year field; the value is stored as invariant "MM/dd/yyyy" text.
/// </summary>
public class FullDateEntryFormField : DateEntryFormField
{
    public FullDateEntryFormField(FormField model, string value, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
        : base(model, value, hasBeenSet, updatedAction, triggerValidationAction)
    {
    }

    public DateTime? Value
    {
        get => FieldValue.ParseAsInvariantDateTime();
        set => FieldValue = value?.ToDynamicFormStringValue();
    }

    public string ValueFormatted => Value.ToShortDateStringZero(CultureInfo.CurrentCulture);

    public override string DisplayValue => ValueFormatted;

    /// <summary>
    /// Returns true when a scanned barcode gave a date.
    /// </summary>
    public async Task<bool> SetDateTimeFromScan(IAdapter adapter)
    {
        var scanned = await ScanDateAsync(adapter, ScanItemType.Date);
        var date = scanned.ParseAsInvariantDateTime() ?? scanned.ParseAsLocalDateTime();
        if (!date.HasValue)
        {
            return false;
        }

        Value = date;
        return true;
    }
}
