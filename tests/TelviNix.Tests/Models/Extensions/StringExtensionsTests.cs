using System.Globalization;
using TelviNix.Mobile.Extensions;
using Xunit;

namespace TelviNix.Tests.Models.Extensions;

/// <summary>
/// The text rules that entry, matching, display and error handling rest on.
/// </summary>
public class StringExtensionsTests
{
    [Theory]
    [InlineData("gas bottle", "Gas Bottle")]
    [InlineData("GAS bottle", "GAS Bottle")]
    [InlineData("mIXED", "Mixed")]
    [InlineData("a  b", "A  B")]
    [InlineData("123abc", "123abc")]
    public void TitleCaseCapitalisesWordsButKeepsAcronyms(string input, string expected)
    {
        Assert.Equal(expected, input.ToTitleCase());
    }

    [Theory]
    [InlineData("(555) 123-4567", "5551234567")]
    [InlineData("555.123.4567 ext 89", "5551234567")]
    [InlineData(" ", null)]
    public void PhoneNumbersKeepOnlyTheirDigitsBeforeAnExtension(string phone, string expected)
    {
        Assert.Equal(expected, phone.SanitizePhoneNumber());
    }

    [Theory]
    [InlineData("1, 2,,3", "1,2,3")]
    [InlineData("", "")]
    public void CsvOfIdsBecomesIntegers(string csv, string expected)
    {
        Assert.Equal(expected, string.Join(",", csv.ToIntegerList()));
    }

    [Fact]
    public void CsvOfIdsWithTextFailsWhenRead()
    {
        var ids = "1,x".ToIntegerList();

        Assert.Throws<FormatException>(() => ids.ToList());
    }

    [Theory]
    [InlineData("3|x||17", '|', "3,17")]
    [InlineData("4;5", ';', "4,5")]
    [InlineData(null, '|', "")]
    public void DelimitedIdsSkipWhatIsNoNumber(string input, char delimiter, string expected)
    {
        Assert.Equal(expected, string.Join(",", input.ToSafeIntegerList(delimiter)));
    }

    [Theory]
    [InlineData("1,234.5", 1234.5)]
    [InlineData("(2)", -2.0)]
    [InlineData(" 7 ", 7.0)]
    [InlineData("abc", null)]
    [InlineData(null, null)]
    public void InvariantNumbersParseWhateverTheDeviceCulture(string text, double? expected)
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal((decimal?)expected, text.ToInvariantNullableDecimal());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Theory]
    [InlineData(" Abc ", "abc", true)]
    [InlineData("abc", "abd", false)]
    [InlineData(null, null, true)]
    [InlineData(null, "", false)]
    [InlineData("", null, false)]
    public void ScrubbedComparisonIgnoresCaseAndOuterSpaces(string source, string other, bool expected)
    {
        Assert.Equal(expected, source.AreEqualWhenScrubbed(other));
    }

    [Theory]
    [InlineData("InvalidCredentials", true, false, true)]
    [InlineData("ExpiredToken", true, false, true)]
    [InlineData("UserLockedOut", true, true, false)]
    [InlineData("Unauthorized", true, true, false)]
    [InlineData("NotFound", false, false, false)]
    public void AuthErrorCodesAreTold(string code, bool unauthorized, bool lockedOut, bool invalidOrExpired)
    {
        Assert.Equal(unauthorized, code.IsUnauthorizedError());
        Assert.Equal(lockedOut, code.IsUserLockedOutError());
        Assert.Equal(invalidOrExpired, code.IsInvalidOrExpiredAuthError());
    }

    [Theory]
    [InlineData("AABBCCDDEEFF", "AA:BB:CC:DD:EE:FF")]
    [InlineData("AA:BB:CC:DD:EE:FF", "AA:BB:CC:DD:EE:FF")]
    public void PrinterAddressesGetColons(string scanned, string expected)
    {
        Assert.Equal(expected, scanned.ToBluetoothAddressFormat());
    }

    [Theory]
    [InlineData("a<x>b</x>c<x>d</x>e", "<x>", "</x>", "ace")]
    [InlineData("a<x>b", "<x>", "</x>", "a<x>b")]
    [InlineData("abc", "", "</x>", "abc")]
    public void RemoveBetweenCutsEverySpan(string text, string start, string end, string expected)
    {
        Assert.Equal(expected, text.RemoveBetween(start, end));
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData("TRUE", true)]
    [InlineData("0", false)]
    [InlineData("yes", false)]
    public void DynamicFormTrueFalseValuesReadAsBooleans(string value, bool expected)
    {
        Assert.Equal(expected, value.ToBoolean(convertDynamicFormValues: true));
    }

    [Theory]
    [InlineData(2.50, "2.5")]
    [InlineData(100.00, "100")]
    [InlineData(0.5, ".5")]
    [InlineData(0, "0")]
    public void QuantitiesShowWithoutSurplusZeros(double value, string expected)
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            var quantity = decimal.Parse(value.ToString("0.00", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

            Assert.Equal(expected, quantity.Normalize());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
