#nullable disable
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// Month and year field; the value is stored as the first day of the month in invariant
/// "MM/dd/yyyy" text.
/// </summary>
public class MonthYearDateEntryFormField : DateEntryFormField
{
    public MonthYearDateEntryFormField(FormField model, string value, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
        : base(model, value, hasBeenSet, updatedAction, triggerValidationAction)
    {
    }

    public MonthYearResult Value
    {
        get => FieldValue.ParseAsInvariantDateTime().ToMonthYear();
        set => FieldValue = value?.ToDate().ToDynamicFormStringValue();
    }

    public string ValueFormatted => Value?.ToShortDateString();

    public override string DisplayValue => ValueFormatted;

    /// <summary>
    /// Formats a stored value the way this field shows it, for use where only the stored text is
    /// at hand (printing, summaries). A value that is not a date gives empty values.
    /// </summary>
    public static FormattedDateString FormattedValue(string storedValue)
    {
        var value = storedValue.ParseAsInvariantDateTime().ToMonthYear();
        if (value == null)
        {
            return FormattedDateString.Empty;
        }

        return new FormattedDateString
        {
            LocalValue = value.ToShortDateString()
        };
    }

    /// <summary>
    /// Accepts "MM-yyyy" or a full date; returns true when the scan gave a month.
    /// </summary>
    public async Task<bool> SetMonthYearFromScan(IAdapter adapter)
    {
        var scanned = await ScanDateAsync(adapter, ScanItemType.MonthYear);
        var monthYear = scanned.ParseAsMonthYear() ?? scanned.ParseAsInvariantDateTime().ToMonthYear();
        if (monthYear == null)
        {
            return false;
        }

        Value = monthYear;
        return true;
    }
}
