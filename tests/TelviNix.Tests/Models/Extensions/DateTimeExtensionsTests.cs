using System.Globalization;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using Xunit;

namespace TelviNix.Tests.Models.Extensions;

/// <summary>
/// The date rules behind entered asset dates (month-year and week-year fields), trip windows and
/// the times shown to the user.
/// </summary>
public class DateTimeExtensionsTests
{
    [Theory]
    [InlineData("03-2024", 3, 2024)]
    [InlineData("12-1000", 12, 1000)]
    [InlineData("13-2024", null, null)]
    [InlineData("0-2024", null, null)]
    [InlineData("3-999", null, null)]
    [InlineData("3/2024", null, null)]
    [InlineData("3-2024-1", null, null)]
    [InlineData(null, null, null)]
    public void MonthYearEntriesParseOnlyWhenValid(string text, int? month, int? year)
    {
        var result = text.ParseAsMonthYear();

        Assert.Equal(month, result?.Month);
        Assert.Equal(year, result?.Year);
    }

    [Theory]
    [InlineData("0-2024", 0)]
    [InlineData("52-2024", 52)]
    [InlineData("53-2024", null)]
    public void WeekYearEntriesAllowWeeksZeroTo52(string text, int? week)
    {
        Assert.Equal(week, text.ParseAsWeekYear()?.Week);
    }

    [Theory]
    [InlineData("MM/dd/yyyy", DateKind.DateTime)]
    [InlineData("dd.mm.yyyy", DateKind.DateTime)]
    [InlineData("", DateKind.DateTime)]
    [InlineData("mm-yyyy", DateKind.MonthYear)]
    [InlineData("WK/YYYY", DateKind.WeekYear)]
    [InlineData("yyyy", DateKind.Year)]
    [InlineData("hh:mm", DateKind.Unknown)]
    public void FieldFormatTellsTheKindOfDate(string format, DateKind expected)
    {
        Assert.Equal(expected, format.GetDateKindFromFormatString());
    }

    [Theory]
    [InlineData(2024, 1, 1, 1)]
    [InlineData(2024, 1, 8, 2)]
    [InlineData(2024, 12, 31, 52)]
    public void WeeksCountFromTheFirstOfJanuaryUpTo52(int year, int month, int day, int week)
    {
        var result = new DateTime(year, month, day).ToWeekYear();

        Assert.Equal(week, result.Week);
        Assert.Equal(year, result.Year);
    }

    [Fact]
    public void WeekAndMonthConvertBothWays()
    {
        Assert.Equal(new DateTime(2024, 1, 14), new WeekYearResult { Week = 2, Year = 2024 }.ToDate());
        Assert.Equal(12, new WeekYearResult { Week = 52, Year = 2024 }.ToMonthYear().Month);
        Assert.Equal("03-2024", new MonthYearResult { Month = 3, Year = 2024 }.ToString());
        Assert.Equal("07-2024", new WeekYearResult { Week = 7, Year = 2024 }.ToString());
    }

    [Theory]
    [InlineData(3, 2024, true)]
    [InlineData(1, 2024, true)]
    [InlineData(12, 2023, false)]
    [InlineData(6, 2024, true)]
    [InlineData(7, 2024, false)]
    public void MonthYearRangesIncludeTheirEnds(int month, int year, bool expected)
    {
        var min = new MonthYearResult { Month = 1, Year = 2024 };
        var max = new MonthYearResult { Month = 6, Year = 2024 };

        Assert.Equal(expected, new MonthYearResult { Month = month, Year = year }.IsBetween(min, max));
    }

    [Theory]
    [InlineData("2024-05-15", 4, "2024-05-09")]
    [InlineData("2024-05-13", 1, "2024-05-10")]
    [InlineData("2024-05-18", 1, "2024-05-17")]
    [InlineData("2024-05-15", 0, "2024-05-15")]
    public void BusinessDaysSkipWeekends(string from, int days, string expected)
    {
        Assert.Equal(DateTime.Parse(expected, CultureInfo.InvariantCulture), DateTime.Parse(from, CultureInfo.InvariantCulture).SubtractBusinessDays(days));
    }

    [Theory]
    [InlineData("2024-05-18", "2024-05-20")]
    [InlineData("2024-05-17", "2024-05-17")]
    public void WeekendDatesMoveToMonday(string date, string expected)
    {
        Assert.Equal(DateTime.Parse(expected, CultureInfo.InvariantCulture), DateTime.Parse(date, CultureInfo.InvariantCulture).ThisOrNextWeekDate());
    }

    [Theory]
    [InlineData("en-US", "04/03/2024")]
    [InlineData("en-GB", "03/04/2024")]
    [InlineData("de-DE", "03.04.2024")]
    public void ShortDatesArePaddedWithZerosInTheCulturesOrder(string cultureName, string expected)
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Assert.Equal(expected, new DateTime(2024, 4, 3).ToShortDateStringZero(new CultureInfo(cultureName)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void RelativeTimesSayHowLongAgo()
    {
        Assert.Equal(LocalizableStrings.RelativeTimeNever, ((DateTime?)null).ToRelativeTime());
        Assert.Equal(LocalizableStrings.RelativeTimeJustNow, DateTime.UtcNow.ToRelativeTime());
        Assert.Equal(LocalizableStrings.RelativeTimeDaysAgo.FormatUsing(3), DateTime.UtcNow.AddDays(-3).ToRelativeTime());
        Assert.Equal(LocalizableStrings.ShortRelativeTimeDaysAgo.FormatUsing(3), DateTime.UtcNow.AddDays(-3).ToShortRelativeTime());
    }
}
