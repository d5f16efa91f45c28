/*
 * Holds digit limits for numeric entry. MaxLength adds one character for the decimal separator
 * when decimals are allowed; for example, Volume (18, 10) gives 19.
 */
using System.Globalization;

namespace TelviNix.Mobile.UI.Constants;

public class DecimalPrecision(int maxDigits, int maxDecimalDigits)
{
    public int MaxDigits { get; } = maxDigits;
    public int MaxDecimalDigits { get; } = maxDecimalDigits;
    public int MaxLength => MaxDecimalDigits > 0 ? MaxDigits + 1 : MaxDigits;

    public static DecimalPrecision Volume = new(18, 10);
    public static DecimalPrecision Pressure = new(10, 3);
    public static DecimalPrecision Weight = new(10, 3);
    public static DecimalPrecision Temperature = new(10, 3);
    /// <summary>
    /// The decimal count is read from the culture that is current when the class is initialized.
    /// </summary>
    public static DecimalPrecision Money = new(20, CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits);
}
