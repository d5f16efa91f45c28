using System;

namespace TelviNix.Mobile.Extensions;
public static class LongExtensions
{
    /// <summary>
    /// Divides by 1024 while the rounded value is 1000 or more. For example 1,048,576 becomes
    /// 1024.0 KB and then 1.0 MB.
    /// </summary>
    public static string ToPrettyFileSize(this long value, int decimalPlaces = 1)
    {
        string[] sizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        if (value < 0)
        {
            // long.MinValue cannot be negated and overflows here.
            return "-" + ToPrettyFileSize(-value, decimalPlaces);
        }
        var i = 0;
        decimal dValue = value;
        while (Math.Round(dValue, decimalPlaces) >= 1000)
        {
            dValue /= 1024;
            i++;
        }
        return $"{dValue.ToString("n" + decimalPlaces)} {sizeSuffixes[i]}";
    }
}
