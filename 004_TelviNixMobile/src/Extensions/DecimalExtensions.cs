/*
 * Decimal helpers that check whether a value fits a number of decimal places and that format a
 * value in its shortest culture-aware text.
 */
using System;
using System.Globalization;

namespace TelviNix.Mobile.Extensions
{
    public static class DecimalExtensions
    {
        public static bool IsWithinPrecision(this decimal value, int precision)
        {
            // Math.Round on a decimal rounds half to even, so 1.25 at precision 1 gives 1.2 and
            // the check returns false.
            return Math.Round(value, precision) == value;
        }

        public static string Normalize(this Decimal value)
        {
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Uses the current culture's separator throughout, so "," works as well as ".".
            var result = value.ToCultureString().TrimAfter(decimalSeparator, '0');

            // remove leading zero
            if (result.StartsWith("0" + decimalSeparator))
            {
                // TrimStart removes every leading zero, so "0.5" becomes ".5"; a negative value
                // starts with "-" and keeps its zero.
                result = result.TrimStart('0');
            }

            // remove trailing periods
            if (result.EndsWith(decimalSeparator))
            {
                result = result.Substring(0, result.Length - decimalSeparator.Length);
            }

            // ensure something is output
            if (!result.HasValue())
            {
                // Ensures there is always some output if trimming left nothing.
                result = "0";
            }

            return result;
        }
    }
}
