/*
 * Turns dates into localized relative-time labels (just now, minutes, hours or days ago,
 * yesterday). It also parses and validates "part-year" text such as 03-2024 into MonthYearResult
 * and WeekYearResult, and converts between dates, months and 7-day week numbers counted from 1
 * January. The week model is shared: ToWeekYear numbers blocks of seven days starting on 1 January
 * and clamps them to 52, while ToDate and ToMonthYear map a week back to a day by counting week*7
 * days from 1 January. The relative-time methods read the clock on every call, so the same input
 * gives different labels over time.
 */
using System;
using System.Globalization;

using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Extensions.Domain
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// A null date yields the localized "never" text; a value goes to the non-nullable
        /// overload.
        /// </summary>
        public static string ToRelativeTime(this DateTime? date)
        {
            return date.HasValue
                ? date.Value.ToRelativeTime()
                : LocalizableStrings.RelativeTimeNever;
        }

        /// <summary>
        /// Short-form labels using the same thresholds as ToRelativeTime below. The date first goes
        /// through ToLocalTime, which treats an Unspecified value as UTC and leaves a Local one
        /// unchanged, and is then compared with the local clock.
        /// </summary>
        public static string ToShortRelativeTime(this DateTime date)
        {
            var now = DateTime.Now;
            var localTime = date.ToLocalTime();
            var elapsed = now - localTime;

            // Anything from midnight yesterday up to midnight today is labeled yesterday before
            // the elapsed checks run, so at 09:00 a time of 23:30 yesterday reads as yesterday
            // rather than 9 hours ago.
            if (localTime < now.Date)
            {
                if (localTime >= now.Date.AddDays(-1))
                {
                    return LocalizableStrings.ShortRelativeTimeYesterday;
                }
            }

            // A time later than now gives a negative elapsed span, which is below one minute and
            // so also reads as just now.
            if (elapsed < new TimeSpan(0, 1, 0))
            {
                return LocalizableStrings.ShortRelativeTimeJustNow;
            }

            if (elapsed < new TimeSpan(1, 0, 0))
            {
                // Within the first hour the Minutes component equals the whole elapsed minutes,
                // truncated: 59 minutes 50 seconds gives 59.
                return LocalizableStrings.ShortRelativeTimeMinutesAgo.FormatUsing(elapsed.Minutes);
            }

            if (elapsed < new TimeSpan(24, 0, 0))
            {
                // Hours is truncated: 5 hours 50 minutes gives 5.
                return LocalizableStrings.ShortRelativeTimeHoursAgo.FormatUsing(elapsed.Hours);
            }

            // Reached only for times before midnight yesterday, which are at least 24 hours old;
            // Days counts whole days, so 3 days 20 hours gives 3.
            return LocalizableStrings.ShortRelativeTimeDaysAgo.FormatUsing(elapsed.Days);
        }

        /// <summary>
        /// Long-form labels with the same branch order as ToShortRelativeTime, except that the
        /// yesterday label also shows the clock time.
        /// </summary>
        public static string ToRelativeTime(this DateTime date)
        {
            var now = DateTime.Now;
            var localTime = date.ToLocalTime();
            var elapsed = now - localTime;

            if (localTime < now.Date)
            {
                if (localTime >= now.Date.AddDays(-1))
                {
                    // When the UI language code is "th", the time is formatted with the invariant
                    // culture; every other language uses its own short time pattern.
                    var cultureInfo = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "th"
                                          ? CultureInfo.InvariantCulture
                                          : CultureInfo.CurrentUICulture;

                    return LocalizableStrings.RelativeTimeYesterdayAt.FormatUsing(localTime.ToLocalTime().ToString("t", cultureInfo));
                }
            }
            if (elapsed < new TimeSpan(0, 1, 0))
            {
                return LocalizableStrings.RelativeTimeJustNow;
            }

            if (elapsed < new TimeSpan(1, 0, 0))
            {
                return LocalizableStrings.RelativeTimeMinutesAgo.FormatUsing(elapsed.Minutes);
            }

            if (elapsed < new TimeSpan(24, 0, 0))
            {
                return LocalizableStrings.RelativeTimeHoursAgo.FormatUsing(elapsed.Hours);
            }

            return LocalizableStrings.RelativeTimeDaysAgo.FormatUsing(elapsed.Days);
        }

        /// <summary>
        /// Parses with invariant rules, and a string without zone information is taken as local
        /// time. Returns null instead of throwing when the text does not parse.
        /// </summary>
        public static DateTime? ParseAsInvariantDateTime(this string s)
        {
            DateTime parsedDateTime;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out parsedDateTime))
                return parsedDateTime;

            return null;
        }

        /// <summary>
        /// Same as ParseAsInvariantDateTime but with the current UI culture's formats, so a text
        /// like 03/04/2024 can give different days under different UI cultures.
        /// </summary>
        public static DateTime? ParseAsLocalDateTime(this string s)
        {
            DateTime parsedDateTime;
            if (DateTime.TryParse(s, CultureInfo.CurrentUICulture, DateTimeStyles.AssumeLocal, out parsedDateTime))
                return parsedDateTime;

            return null;
        }

        /// <summary>
        /// Accepts month-year text such as "03-2024" or "3-2024" and returns null for anything
        /// IsValidMonthYear rejects, so int.Parse only sees parts already accepted by int.TryParse
        /// and does not throw.
        /// </summary>
        public static MonthYearResult ParseAsMonthYear(this string s)
        {
            if (IsValidMonthYear(s))
            {
                var items = s.Split('-');
                return new MonthYearResult
                {
                    Month = int.Parse(items[0]),
                    Year = int.Parse(items[1])
                };
            }

            return null;
        }

        /// <summary>
        /// Same format with a week number, e.g. "05-2024" gives week 5 of 2024; invalid text
        /// returns null.
        /// </summary>
        public static WeekYearResult ParseAsWeekYear(this string s)
        {
            if (IsValidWeekYear(s))
            {
                var items = s.Split('-');
                return new WeekYearResult
                {
                    Week = int.Parse(items[0]),
                    Year = int.Parse(items[1])
                };
            }

            return null;
        }

        private static bool IsValidMonthYear(string value)
        {
            return IsValidPartYear(value, 12);
        }

        private static bool IsValidWeekYear(string value)
        {
            return IsValidPartYear(value, 52);
        }

        /// <summary>
        /// Requires exactly two dash-separated parts: the first an integer from 1 to partMax, the
        /// second an integer of at least 1000. A leading minus adds a third part and so fails, as
        /// in "-3-2024". Values for which DoesNotHaveValue is true are rejected before splitting.
        /// </summary>
        private static bool IsValidPartYear(string value, int partMax)
        {
            if (value.DoesNotHaveValue())
                return false;

            var items = value.Split('-');
            if (items.Length != 2)
                return false;

            int number;
            if (!int.TryParse(items[0], out number))
                return false;

            if (number < 1 || number > partMax)
                return false;

            if (!int.TryParse(items[1], out number))
                return false;

            if (number < 1000)
                return false;

            return true;
        }

        /// <summary>
        /// A null date becomes default(DateTime), 1 January of year 1, giving week 1 of year 1.
        /// </summary>
        public static WeekYearResult ToWeekYear(this DateTime? dateTime)
        {
            return dateTime.GetValueOrDefault().ToWeekYear();
        }

        const int HowMany7dayWeeksInAYear = 52;
        /// <summary>
        /// Passing 1 January's weekday as the first day of the week makes every week a block of
        /// seven days starting on 1 January, so the week is the day of the year divided by 7,
        /// rounded up: 1 February, day 32, is week 5.
        /// </summary>
        public static WeekYearResult ToWeekYear(this DateTime dateTime)
        {
            // We use the first day of the year as the starting point.
            var calendar = DateTimeFormatInfo.InvariantInfo.Calendar;
            var firstDayOfYear = new DateTime(dateTime.Year, 1, 1).DayOfWeek;

            var week = calendar.GetWeekOfYear(dateTime, CalendarWeekRule.FirstDay, firstDayOfYear);

            // if the weeks overlap or the week is more than 52, make it the same week (first or last)
            if (week == 0) week = 1;
            // Days 365 and 366 fall into a 53rd block; they are folded into week 52 so values stay
            // in the 1 to 52 range that IsValidWeekYear accepts.
            if (week > HowMany7dayWeeksInAYear) week = HowMany7dayWeeksInAYear;

            return new WeekYearResult
            {
                Week = week,
                Year = dateTime.Year
            };
        }

        /// <summary>
        /// Uses the first day of the month: March 2023 starts on day 60, giving week 9.
        /// </summary>
        public static WeekYearResult ToWeekYear(this MonthYearResult monthYear)
        {
            return new DateTime(monthYear.Year, monthYear.Month, 1).ToWeekYear();
        }

        /// <summary>
        /// Adds week*7 - 1 days to 1 January, which lands on the seventh day of the block: week 1
        /// gives 7 January and week 5 gives 4 February.
        /// </summary>
        public static DateTime ToDate(this WeekYearResult weekYear)
        {
            var daysOfWeeks = (weekYear.Week * 7);
            var firstDayOfWeek = new DateTime(weekYear.Year, 1, 1).AddDays(daysOfWeeks - 1);
            return firstDayOfWeek;
        }

        public static MonthYearResult ToMonthYear(this DateTime dateTime)
        {
            return new MonthYearResult
            {
                Month = dateTime.Month,
                Year = dateTime.Year
            };
        }

        /// <summary>
        /// Maps a week to the month of the day ToDate would pick, except that week 52 goes straight
        /// to 31 December; week 5 gives February.
        /// </summary>
        public static MonthYearResult ToMonthYear(this WeekYearResult weekYear)
        {
            var daysOfWeeks = (weekYear.Week * 7);
            var firstDayOfWeek = weekYear.Week == 52
                                 ? new DateTime(weekYear.Year, 12, 31)
                                 : new DateTime(weekYear.Year, 1, 1).AddDays(daysOfWeeks - 1);

            return new MonthYearResult
            {
                Month = firstDayOfWeek.Month,
                Year = firstDayOfWeek.Year
            };
        }

        /// <summary>
        /// A null date falls back to default(DateTime), giving month 1 of year 1.
        /// </summary>
        public static MonthYearResult ToMonthYear(this DateTime? dateTime)
        {
            return dateTime.GetValueOrDefault().ToMonthYear();
        }

        /// <summary>
        /// Invariant zero-padded month/day/year, e.g. 03/07/2024, whatever the device culture.
        /// </summary>
        public static string ToDynamicFormStringValue(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yyyy", DateTimeFormatInfo.InvariantInfo);
        }

        public static DateTime AddWeeks(this DateTime dateTime, int weeks)
        {
            return dateTime.AddDays(weeks * 7);
        }

        /// <summary>
        /// DateTime subtraction compares ticks without looking at Kind, so the value is measured as
        /// given with no conversion to UTC; the cast drops fractional milliseconds.
        /// </summary>
        public static long MillisecondsSince1970(this DateTime dateTime)
        {
            var start = new DateTime(1970, 1, 1);
            return (long)(dateTime - start).TotalMilliseconds;
        }

        /// <summary>
        /// Null input returns null rather than an empty string.
        /// </summary>
        public static string ToShortDateStringZero(this DateTime? date)
        {
            if (!date.HasValue)
                return null;

            return date.Value.ToShortDateStringZero();
        }

        /// <summary>
        /// Produces the culture's short date with single-letter fields padded: en-US "M/d/yyyy"
        /// becomes "MM/dd/yyyy", so 7 March 2024 prints as 03/07/2024. The separator is the first
        /// '/', '-', '.' or space found in the formatted date; if none occurs the method throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string ToShortDateStringZero(this DateTime source)
        {
            // Determine the date time seperator of the current culture
            string pattern = source.ToString("d");
            int position = pattern.IndexOfAny(new char[] { '/', '-', '.', ' ' });
            if (position < 0)
            {
                throw new ArgumentOutOfRangeException("Cannot determine date format, unknown date separator");
            }
            char separator = pattern[position];

            // Return te correct short datetime pattern based on the format and seperator
            return ToShortStringZero(source, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, separator);
        }

        /// <summary>
        /// Splits the pattern on the separator, doubles each segment that is exactly one character
        /// long and rejoins with the same separator. Segments such as "yyyy", or " M" with a
        /// leading space, are kept as they are. Because formatting uses the invariant culture, a
        /// '/' in the pattern prints as '/'.
        /// </summary>
        private static string ToShortStringZero(this DateTime source, string pattern, char seperator)
        {
            string[] items = pattern.Split(new string[] { seperator.ToString() }, StringSplitOptions.None);
            string shortPattern = string.Empty;
            for (int index = 0; index < items.Length; index++)
            {
                shortPattern += items[index];
                if (items[index].Length == 1)
                {
                    shortPattern += items[index];
                }
                if (index != items.Length - 1)
                {
                    shortPattern += seperator.ToString();
                }
            }

            return source.ToString(shortPattern, CultureInfo.InvariantCulture);
        }
    }
}
