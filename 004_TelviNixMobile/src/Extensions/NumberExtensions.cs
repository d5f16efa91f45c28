using System;
using System.Globalization;

namespace TelviNix.Mobile.Extensions;

public static class NumberExtensions
{
    public static TimeSpan Seconds(this int seconds) => TimeSpan.FromSeconds(seconds);

    public static string ToCultureString(this int value) => value.ToString(CultureInfo.CurrentCulture);
    public static string ToCultureString(this float value) => value.ToString(CultureInfo.CurrentCulture);
    public static string ToCultureString(this decimal value) => value.ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// Ids of 5,000,000 and above count as fixed form fields.
    /// </summary>
    public static bool IsNotAFixedFormField(this int formFieldId) => formFieldId < 5000000;
    /// <summary>
    /// Both boundaries are inclusive.
    /// </summary>
    public static bool IsBetween(this int value, int lowerBoundary, int upperBoundary)
        => value >= lowerBoundary && value <= upperBoundary;

    /// <summary>
    /// Widens to long so negative values use the same path.
    /// </summary>
    public static string ToPrettyFileSize(this int value, int decimalPlaces = 1)
    {
        return ((long)value).ToPrettyFileSize(decimalPlaces);
    }

    public static string ToInvariantString(this int value) => value.ToString(CultureInfo.InvariantCulture);
    public static string ToInvariantString(this decimal value) => value.ToString(CultureInfo.InvariantCulture);
}
