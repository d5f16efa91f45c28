#nullable disable
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// Week and year field; the value is stored as the last day of the week in invariant
/// "MM/dd/yyyy" text.
/// </summary>
public class WeekYearDateEntryFormField : DateEntryFormField
{
    public WeekYearDateEntryFormField(FormField model, string value, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
        : base(model, value, hasBeenSet, updatedAction, triggerValidationAction)
    {
    }

    public WeekYearResult Value
    {
        get => FieldValue.ParseAsInvariantDateTime().ToWeekYear();
        set => FieldValue = value?.ToDate().ToDynamicFormStringValue();
    }

    public string ValueFormatted => Value?.ToDisplayString();

    public override string DisplayValue => ValueFormatted;

    /// <summary>
    /// Formats a stored value the way this field shows it, for use where only the stored text is
    /// at hand (printing, summaries). A value that is not a date gives empty values.
    /// </summary>
    public static FormattedDateString FormattedValue(string storedValue)
    {
        var value = storedValue.ParseAsInvariantDateTime().ToWeekYear();
        if (value == null)
        {
            return FormattedDateString.Empty;
        }

        return new FormattedDateString
        {
            LocalValue = value.ToDisplayString()
        };
    }

    /// <summary>
    /// Accepts "WW-yyyy" or a full date; returns true when the scan gave a week.
    /// </summary>
    public async Task<bool> SetWeekYearFromScan(IAdapter adapter)
    {
        var scanned = await ScanDateAsync(adapter, ScanItemType.WeekYear);
        var weekYear = scanned.ParseAsWeekYear() ?? scanned.ParseAsInvariantDateTime().ToWeekYear();
        if (weekYear == null)
        {
            return false;
        }

        Value = weekYear;
        return true;
    }
}
