/*
 * Date helpers: comparisons, weekday arithmetic, relative-time text from localized strings,
 * culture-aware parsing and formatting, and conversion between dates and two pair types,
 * WeekYearResult and MonthYearResult. Parsing "NN-YYYY" text is checked by IsValidPartYear before
 * either pair is built. ToWeekYear, ToDate and ToMonthYear convert between the forms by counting
 * seven days per week from 1 January. The local-time formatters share GetCultureForToString, which
 * swaps Thai culture for the invariant one. The default minimum and maximum dates supply the Min
 * and Max bounds of both pair types.
 */
using System;
using System.Globalization;
using loc = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Extensions
{
    public static class DateTimeExtensions
    {
        public static bool IsBefore(this DateTime value, DateTime comparison)
        {
            return value < comparison;
        }

        public static bool IsBefore(this DateTime value, DateTime? comparison)
        {
            // The lifted comparison returns false when comparison is null.
            return value < comparison;
        }

        public static bool IsNotInTheFuture(this DateTime value)
        {
            // Compares calendar dates only, so any time today counts as not in the future.
            return value.Date <= DateTime.Now.Date;
        }

        public static bool IsNotInTheFuture(this MonthYearResult value)
        {
            return value.ToDate().IsNotInTheFuture();
        }

        public static bool IsNotInTheFuture(this WeekYearResult value)
        {
            // Both sides go through ToDate, so any week up to and including the current one
            // passes.
            return value.ToDate() <= DateTime.Now.ToWeekYear().ToDate();
        }

        public static string ToShortString(this DateTime? dateTime)
        {
            return dateTime == null ? null : dateTime.Value.ToShortString();
        }

        public static string ToShortString(this DateTime dateTime)
        {
            // "d" is the current culture's short date pattern.
            return dateTime.ToString("d");
        }

        public static DateTime AddWeekDays(this DateTime current, int days)
        {
            // Moves one day at a time in the direction of the sign and keeps moving past Saturdays
            // and Sundays, so every counted step lands on a weekday. Friday plus 1 passes Saturday
            // and Sunday and gives Monday. Zero days returns the input unchanged, even on a
            // weekend.
            var sign = Math.Sign(days);

            var unsignedDays = Math.Abs(days);
            for (var i = 0; i < unsignedDays; i++)
            {
                do
                {
                    current = current.AddDays(sign);
                }
                while (current.IsWeekend());
            }

            return current;
        }

        public static DateTime SubtractSeconds(this DateTime current, double secondsToSubtract)
        {
            return current.AddSeconds(-secondsToSubtract);
        }

        public static DateTime SubtractBusinessDays(this DateTime current, int days)
        {
            // Negating the count walks backwards, so Monday minus 1 business day gives the
            // previous Friday.
            return current.AddWeekDays(-days);
        }

        public static DateTime ThisOrNextWeekDate(this DateTime reference)
        {
            // A Saturday steps to Sunday, which is skipped, so both weekend days resolve to the
            // following Monday.
            return reference.IsWeekend()
                ? reference.AddWeekDays(1)
                : reference;
        }

        public static DateTime NextWeekDate(this DateTime reference)
        {
            return reference.AddWeekDays(1);
        }

        public static bool IsWeekend(this DateTime current)
        {
            return current.DayOfWeek == DayOfWeek.Saturday
                || current.DayOfWeek == DayOfWeek.Sunday;
        }

        public static string ToRelativeTime(this DateTime? date)
        {
            if (date.HasValue)
            {
                return date.Value.ToRelativeTime();
            }

            // A missing date gives the localized "never" text.
            return loc.RelativeTimeNever;
        }

        /// <summary>Shows short text for a relative time.</summary>
        /// <remarks>Compressed values such as Yesterday, 10m, 2h, 4d, etc.</remarks>
        public static string ToShortRelativeTime(this DateTime date)
        {
            var now = DateTime.Now;
            // ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind as it is, so
            // callers should pass UTC or local values.
            var dateTimeToCompare = date.ToLocalTime();
            var localTime = now - dateTimeToCompare;

            // The yesterday check runs before the elapsed-time buckets. At 00:03, a time of 23:58
            // the day before gives the yesterday text, not 5 minutes.
            if (dateTimeToCompare < now.Date)
            {
                if (dateTimeToCompare >= now.Date.AddDays(-1))
                {
                    return loc.ShortRelativeTimeYesterday;
                }
            }

            // Minutes, Hours and Days are components of the span, so 90 minutes falls in the hours
            // bucket with Hours = 1. A future date gives a negative span and lands in the first
            // bucket.
            if (localTime < new TimeSpan(0, 1, 0))
            {
                return loc.ShortRelativeTimeJustNow;
            }
            else if (localTime < new TimeSpan(1, 0, 0))
            {
                return loc.ShortRelativeTimeMinutesAgo.FormatUsing(localTime.Minutes);
            }
            else if (localTime < new TimeSpan(24, 0, 0))
            {
                return loc.ShortRelativeTimeHoursAgo.FormatUsing(localTime.Hours);
            }
            else
            {
                return loc.ShortRelativeTimeDaysAgo.FormatUsing(localTime.Days);
            }
        }

        /// <summary>Shows friendly text for a relative time.</summary>
        public static string ToRelativeTime(this DateTime date)
        {
            var now = DateTime.Now;

            var dateTimeToCompare = date.ToLocalTime();
            var localTime = now - dateTimeToCompare;

            // Same checks as ToShortRelativeTime; only this branch adds the clock time, formatted
            // with the short time pattern "t".
            if (dateTimeToCompare < now.Date)
            {
                if (dateTimeToCompare >= now.Date.AddDays(-1))
                {
                    return loc.RelativeTimeYesterdayAt.FormatUsing(dateTimeToCompare.ToLocalTime().ToString("t", GetCultureForToString()));
                }
            }

            if (localTime < new TimeSpan(0, 1, 0))
            {
                return loc.RelativeTimeJustNow;
            }
            else if (localTime < new TimeSpan(1, 0, 0))
            {
                return loc.RelativeTimeMinutesAgo.FormatUsing(localTime.Minutes);
            }
            else if (localTime < new TimeSpan(24, 0, 0))
            {
                return loc.RelativeTimeHoursAgo.FormatUsing(localTime.Hours);
            }
            else
            {
                return loc.RelativeTimeDaysAgo.FormatUsing(localTime.Days);
            }
        }

        public static string ToLocalTimeString(this DateTime date)
        {
            // Formats with the culture's default date and time pattern.
            return date.ToLocalTime().ToString(GetCultureForToString());
        }

        public static string ToLocalTimeOnlyString(this DateTime date)
        {
            // "T" is the long time pattern of the chosen culture.
            return date.ToLocalTime().ToString("T", GetCultureForToString());
        }

        private static CultureInfo GetCultureForToString()
        {
            // Workaround for Thai culture not liking certain values - solution is to
            //   specify the InvariantCulture when ToString is called.
            // http://stackoverflow.com/questions/11575477/c-sharp-not-recognizing-dd-for-th-th-dates
            if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "th")
            {
                return CultureInfo.InvariantCulture;
            }

            return CultureInfo.CurrentCulture;
        }

        public static DateTime? ParseAsInvariantDateTime(this string s)
        {
            DateTime result;
            // Parses with invariant culture rules, reads text with no offset as local time, and
            // returns null instead of throwing on failure.
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out result))
            {
                return result;
            }

            return null;
        }

        public static DateTime? ParseAsUtc(this string s)
        {
            DateTime result;
            // Text with no offset is read as UTC; without AdjustToUniversal the parsed value comes
            // back converted to local time.
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out result))
            {
                return result;
            }

            return null;
        }

        public static DateTime? ParseAsLocalDateTime(this string s)
        {
            DateTime result;
            // Uses the device's current culture, so the same text can parse differently from one
            // locale to another.
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out result))
            {
                return result;
            }

            return null;
        }

        public static MonthYearResult ParseAsMonthYear(this string s)
        {
            if (IsValidMonthYear(s))
            {
                // Validation has already proven two numeric parts, so int.Parse cannot fail here;
                // "03-2020" gives Month 3 and Year 2020.
                var parts = s.Split('-');
                return new MonthYearResult
                {
                    Month = int.Parse(parts[0]),
                    Year = int.Parse(parts[1])
                };
            }

            // Invalid text yields null rather than an exception.
            return null;
        }

        public static WeekYearResult ParseAsWeekYear(this string s)
        {
            if (IsValidWeekYear(s))
            {
                var parts = s.Split('-');
                return new WeekYearResult
                {
                    Week = int.Parse(parts[0]),
                    Year = int.Parse(parts[1])
                };
            }

            return null;
        }

        private static bool IsValidMonthYear(string value)
        {
            return IsValidPartYear(value, 1, 12);
        }

        private static bool IsValidWeekYear(string value)
        {
            // Accepts weeks 0 to 52, while ToWeekYear only produces 1 to 52.
            return IsValidPartYear(value, 0, 52);
        }

        private static bool IsValidPartYear(string value, int partMin, int partMax)
        {
            // Rejects the value when DoesNotHaveValue reports nothing to parse.
            if (value.DoesNotHaveValue())
            {
                return false;
            }

            var parts = value.Split('-');
            // Splitting on '-' means that a negative number or a second dash gives more than two
            // parts and is rejected.
            if (parts.Length != 2)
            {
                return false;
            }

            int firstNum;
            if (!int.TryParse(parts[0], out firstNum))
            {
                return false;
            }

            // The first number must lie in partMin..partMax inclusive, so "13-2020" fails as a
            // month.
            if (firstNum < partMin || firstNum > partMax)
            {
                return false;
            }

            int year;
            if (!int.TryParse(parts[1], out year))
            {
                return false;
            }

            // Years need four or more digits in value, with no upper bound.
            return year >= 1000;
        }

        public static DateKind GetDateKindFromFormatString(this string formatString)
        {
            // Lowercases the pattern and removes dashes, slashes, spaces and dots before matching,
            // so "MM/dd/yyyy" becomes "mmddyyyy" and maps to DateTime. An empty pattern also
            // counts as a full date.
            switch (formatString.ToLower().Replace("-", "").Replace("/", "").Replace(" ", "").Replace(".", ""))
            {
                case "mmddyyy":
                case "ddmmyyy":
                case "mmddyyyy":
                case "ddmmyyyy":
                case "":
                    return DateKind.DateTime;
                case "mmyyy":
                case "mmyyyy":
                    return DateKind.MonthYear;
                case "wkyyy":
                case "wkyyyy":
                    return DateKind.WeekYear;
                case "yyy":
                case "yyyy":
                    return DateKind.Year;
                default:
                    return DateKind.Unknown;
            }
        }

        public static WeekYearResult ToWeekYear(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToWeekYear() : null;
        }

        public static WeekYearResult ToWeekYear(this DateTime dateTime)
        {
            // Starting each week on the weekday of 1 January puts 1 January in week 1 and 8
            // January in week 2.
            var weekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                                        dateTime,
                                        CalendarWeekRule.FirstDay,
                                        new DateTime(dateTime.Year, 1, 1).DayOfWeek);

            if (weekOfYear == 0)
            {
                weekOfYear = 1;
            }

            // The last one or two days of a year fall in week 53, and this clamp folds them into
            // week 52, so the result stays within 1..52.
            if (weekOfYear > 52)
            {
                weekOfYear = 52;
            }

            return new WeekYearResult
            {
                Week = weekOfYear,
                Year = dateTime.Year
            };
        }

        public static WeekYearResult ToWeekYear(this MonthYearResult monthYear)
        {
            // Takes the week that holds the first day of the month.
            return new DateTime(monthYear.Year, monthYear.Month, 1).ToWeekYear();
        }

        public static DateTime ToDate(this WeekYearResult weekYear)
        {
            // Adds week*7-1 days to 1 January, so week 1 gives 7 January, the last day of that
            // week, and week 0 gives 31 December of the previous year.
            var weekBegin = weekYear.Week * 7;
            return new DateTime(weekYear.Year, 1, 1).AddDays(weekBegin - 1);
        }

        public static MonthYearResult ToMonthYear(this DateTime dateTime)
        {
            return new MonthYearResult
            {
                Month = dateTime.Month,
                Year = dateTime.Year
            };
        }

        public static MonthYearResult ToMonthYear(this WeekYearResult weekYear)
        {
            var weekBegin = weekYear.Week * 7;
            // Uses the same day offset as ToDate, so week 5 gives 1 January plus 34 days, 4
            // February, and month 2. Week 52 is pinned to 31 December.
            var result = weekYear.Week == 52
                ? new DateTime(weekYear.Year, 12, 31)
                : new DateTime(weekYear.Year, 1, 1).AddDays(weekBegin - 1);

            return new MonthYearResult
            {
                Month = result.Month,
                Year = result.Year
            };
        }

        public static MonthYearResult ToMonthYear(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToMonthYear() : null;
        }

        public static string ToDynamicFormStringValue(this DateTime dateTime)
        {
            // The invariant format keeps literal slashes and Western digits whatever the device
            // culture is.
            return dateTime.ToString("MM/dd/yyyy", DateTimeFormatInfo.InvariantInfo);
        }

        public static DateTime AddWeeks(this DateTime dateTime, int weeks)
        {
            return dateTime.AddDays(weeks * 7); // 7 days in week
        }

        public static long MillisecondsSince1970(this DateTime dateTime)
        {
            // The input is used as given with no UTC conversion, and the cast drops any fractional
            // milliseconds.
            var ticks = dateTime - new DateTime(1970, 1, 1);
            return (long)(ticks.TotalMilliseconds);
        }

        // Retrieve the date in MM/dd/yyyy or dd/MM/yyyy using culture info
        public static string ToShortDateStringZero(this DateTime? date, CultureInfo culture)
        {
            if (!date.HasValue)
            {
                return null;
            }

            return date.Value.ToShortDateStringZero(culture);
        }

        // Retrieve the date in MM/dd/yyyy or dd/MM/yyyy using culture info
        public static string ToShortDateStringZero(this DateTime source, CultureInfo culture)
        {
            // The separator comes from the current culture's short date text, and the pattern
            // comes from the culture passed in. With "3/5/2020" the separator is '/'. No separator
            // among '/', '-', '.' or space throws.
            string shortDateString = source.ToString("d");
            int indexOfDateSeparator = shortDateString.IndexOfAny(new char[] { '/', '-', '.', ' ' });

            if (indexOfDateSeparator < 0)
            {
                throw new ArgumentOutOfRangeException("Cannot determine date format, unknown date separator");
            }

            char dateSeparator = shortDateString[indexOfDateSeparator];

            return ToShortStringZero(source, culture.DateTimeFormat.ShortDatePattern, dateSeparator);
        }

        // Pads all date parts with leading 0
        private static string ToShortStringZero(this DateTime source, string pattern, char separator)
        {
            // Splits the pattern on the separator and doubles every one-letter part, so "M/d/yyyy"
            // becomes "MM/dd/yyyy" and 5 March 2020 prints "03/05/2020". If the separator is not
            // in the pattern, the whole pattern is kept as one part.
            string[] parts = pattern.Split(separator);

            string newPattern = string.Empty;
            for (int i = 0; i < parts.Length; i++)
            {
                newPattern += parts[i];

                if (parts[i].Length == 1)
                {
                    newPattern += parts[i];
                }

                if (i != (parts.Length - 1))
                {
                    newPattern += separator;
                }
            }

            // Invariant culture makes '/' in the new pattern print as a literal slash.
            return source.ToString(newPattern, CultureInfo.InvariantCulture);
        }

        public static string ToSqliteDateString(this DateTime date)
        {
            // Year-month-day text with invariant digits, so the strings sort in date order.
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static DateTime DefaultMinimumDate
        {
            // A fixed date at noon on 1 January 1800, rebuilt on each read.
            get { return new DateTime(1800, 1, 1, 12, 0, 0); }
        }

        public static DateTime DefaultMaximumDate
        {
            get
            {
                // 31 December of the year 200 years from now, recomputed on each read.
                var now = DateTime.Now;
                now = now.AddYears(200);
                return new DateTime(now.Year, 12, 31);
            }
        }

        public static DateTime MaxSmallDateTime
        {
            get { return new DateTime(2079, 06, 01); }
        }
    }

    /// <summary>
    /// A week number and year pair; ToWeekYear fills Week with 1 to 52.
    /// </summary>
    public class WeekYearResult
    {
        public int Week { get; set; }

        public int Year { get; set; }

        public static WeekYearResult Min
        {
            get { return new WeekYearResult { Week = 1, Year = DateTimeExtensions.DefaultMinimumDate.Year }; }
        }

        public static WeekYearResult Max
        {
            get { return new WeekYearResult { Week = 52, Year = DateTimeExtensions.DefaultMaximumDate.Year }; }
        }

        public override string ToString()
        {
            // Gives text such as "05-2020", the same shape that ParseAsWeekYear accepts.
            return "{0:00}-{1}".FormatUsing(this.Week, this.Year);
        }

        public string ToDisplayString()
        {
            return loc.WeekYearDisplay.FormatUsing(this.Week, this.Year);
        }

        public bool IsAfter(WeekYearResult compareTo)
        {
            // True for a later year, or for the same year with a later week; 10-2021 is after
            // 40-2020.
            return this.Year > compareTo.Year || this.Year >= compareTo.Year && this.Week > compareTo.Week;
        }

        public bool IsBefore(WeekYearResult compareTo)
        {
            return this.Year < compareTo.Year || this.Year <= compareTo.Year && this.Week < compareTo.Week;
        }

        public bool IsBetween(WeekYearResult min, WeekYearResult max)
        {
            // Inclusive of min and max
            return !this.IsBefore(min) && !this.IsAfter(max);
        }
    }

    /// <summary>
    /// A month (1 to 12) and year pair, compared year first and then month.
    /// </summary>
    public class MonthYearResult
    {
        public int Month { get; set; }

        public int Year { get; set; }

        public static MonthYearResult Min
        {
            get { return new MonthYearResult { Month = 1, Year = DateTimeExtensions.DefaultMinimumDate.Year }; }
        }

        public static MonthYearResult Max
        {
            get { return new MonthYearResult { Month = 12, Year = DateTimeExtensions.DefaultMaximumDate.Year }; }
        }

        public override string ToString()
        {
            return "{0:00}-{1}".FormatUsing(this.Month, this.Year);
        }

        public string ToShortDateString()
        {
            // "MMM" is the culture's abbreviated month name, giving text such as "Mar 2020".
            var shortMonthString = new DateTime(this.Year, this.Month, 1).ToString("MMM");
            return "{0} {1}".FormatUsing(shortMonthString, this.Year);
        }

        public DateTime ToDate()
        {
            // The first day of the month; a Month outside 1 to 12 makes the DateTime constructor
            // throw.
            return new DateTime(this.Year, this.Month, 1);
        }

        public bool IsAfter(MonthYearResult compareTo)
        {
            // Same ordering rule as WeekYearResult: the year decides, and the month breaks ties.
            return this.Year > compareTo.Year || this.Year >= compareTo.Year && this.Month > compareTo.Month;
        }

        public bool IsBefore(MonthYearResult compareTo)
        {
            return this.Year < compareTo.Year || this.Year <= compareTo.Year && this.Month < compareTo.Month;
        }

        public bool IsBetween(MonthYearResult min, MonthYearResult max)
        {
            // Inclusive of min and max
            return !this.IsBefore(min) && !this.IsAfter(max);
        }
    }
}
