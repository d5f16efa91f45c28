#nullable disable
using System.Globalization;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// A date form value in its two spellings: the invariant text that is stored and sent, and the
/// text shown to the user in the current culture. Both are null when there is no date.
/// </summary>
public class FormattedDateString
{
    /// <summary>
    /// The stored form, e.g. "03/01/2024".
    /// </summary>
    public string InvariantValue { get; init; }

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
            InvariantValue = date.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
            LocalValue = date.Value.ToString("d", CultureInfo.CurrentCulture)
        };
    }

    public override string ToString() => LocalValue;
}
