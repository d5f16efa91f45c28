using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Shared steps of the scanned date specifications.
/// </summary>
internal static class ScannedDateParsing
{
    /// <summary>
    /// Drops the prefix from the start of the tag, in place, and returns the tag value.
    /// </summary>
    public static string DropOverridePrefix(ScannedItem scanned, string prefix)
    {
        var value = scanned.TagValueOrDefault();
        if (prefix.HasValue() && value.HasValue() && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            value = value.Substring(prefix.Length);
            scanned.Tag.Value = value;
        }

        return value;
    }

    /// <summary>
    /// Whether the day lies within the options' minimum and maximum dates, when they are set.
    /// </summary>
    public static bool IsWithinLimits(DateTime date, ScanItemsOptions options)
    {
        return (options?.MinDate == null || date.Date >= options.MinDate.Value.Date)
            && (options?.MaxDate == null || date.Date <= options.MaxDate.Value.Date);
    }
}
