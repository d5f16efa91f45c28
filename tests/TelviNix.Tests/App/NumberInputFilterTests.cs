using System.Globalization;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Droid.Infrastructure.InputFilters;
using Xunit;

namespace TelviNix.Tests.App;

public class NumberInputFilterTests
{
    /// <summary>
    /// Typed into a quantity field of 3 whole and 2 decimal digits: only digits and one decimal
    /// separator (in the culture's form) are kept, within the limits; without decimals the separator
    /// is refused too.
    /// </summary>
    [Theory]
    [InlineData(true, "12.34", "12.34")]
    [InlineData(true, "1.234", "1.23")]
    [InlineData(true, "1234", "123")]
    [InlineData(true, "1.2.3", "1.23")]
    [InlineData(true, "1a-2", "12")]
    [InlineData(false, "1.5", "15")]
    public void TypedNumbersKeepToTheFieldsDigits(bool allowDecimals, string typed, string shown)
    {
        var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        var field = new EditText(null);
        field.SetFilters(new IInputFilter[] { new NumberInputFilter(allowDecimals, new DecimalPrecision(3, 2)) });

        foreach (var key in typed.Replace(".", separator))
        {
            field.Append(key.ToString());
        }

        Assert.Equal(shown.Replace(".", separator), field.Text);
    }
}
