#nullable disable
using System.Globalization;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// A date form value as shown to the user in the current culture; null when there is no date.
/// </summary>
public class FormattedDateString
{
    /// <summary>
    /// What the user sees, in the current culture's short date pattern (or "MM-yyyy" / "WW-yyyy"
    /// for month and week values).
    /// </summary>
    public string LocalValue { get; init; }

    public static FormattedDateString Empty => new();

    public static FormattedDateString FromFullDate(DateTime? date)
    {
        if (!date.HasValue)
        {
            return Empty;
        }

        return new FormattedDateString
        {
            LocalValue = date.Value.ToString("d", CultureInfo.CurrentCulture)
        };
    }
}
