/*
 * Holds week-year and month-year pairs used by the date extensions, with inclusive range checks
 * that compare the year first and the week or month only within the same year. Min and Max build a
 * new instance on every read, and Max moves with the current year.
 */
using System;


namespace TelviNix.Mobile.Extensions.Domain
{
    public class WeekYearResult
    {
        public static WeekYearResult Min { get { return new WeekYearResult {Week = 1, Year = 1800}; } }
        public static WeekYearResult Max { get { return new WeekYearResult {Week = 12, Year = DateTime.Now.Year + 200}; } }

        public int Week { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// The pattern pads the first value to two digits, so week 5 of 2024 prints as "05-2024",
        /// the shape ParseAsWeekYear reads back.
        /// </summary>
        public override string ToString()
        {
            return "{0:00}-{1}".FormatUsing(Week, Year);
        }

        public bool IsAfter(WeekYearResult compareTo)
        {
            return Year > compareTo.Year
                || (Year >= compareTo.Year && Week > compareTo.Week);
        }

        public bool IsBefore(WeekYearResult compareTo)
        {
            return Year < compareTo.Year
                || (Year <= compareTo.Year && Week < compareTo.Week);
        }

        /// <summary>
        /// Inclusive at both ends: a value equal to min or max counts as between.
        /// </summary>
        public bool IsBetween(WeekYearResult min, WeekYearResult max)
        {
            return !IsBefore(min) && !IsAfter(max);
        }
    }

    public class MonthYearResult
    {
        public static MonthYearResult Min { get { return new MonthYearResult { Month = 1, Year = 1800 }; } }
        public static MonthYearResult Max { get { return new MonthYearResult { Month = 12, Year = DateTime.Now.Year + 200 }; } }

        public int Month { get; set; }
        public int Year { get; set; }
        public override string ToString()
        {
            return "{0:00}-{1}".FormatUsing(Month, Year);
        }

        public string ToShortDateString()
        {
            // The DateTime constructor throws ArgumentOutOfRangeException when Month is outside 1
            // to 12. MMM uses the current culture's abbreviated month name, e.g. "Mar 2024" in
            // English.
            var date = new DateTime(Year, Month, 1);
            var month = date.ToString("MMM");
            return "{0} {1}".FormatUsing(month, Year);
        }

        public DateTime ToDate()
        {
            return new DateTime(Year, Month, 1);
        }

        public bool IsAfter(MonthYearResult compareTo)
        {
            return Year > compareTo.Year
                || (Year >= compareTo.Year && Month > compareTo.Month);
        }

        public bool IsBefore(MonthYearResult compareTo)
        {
            return Year < compareTo.Year
                || (Year <= compareTo.Year && Month < compareTo.Month);
        }

        public bool IsBetween(MonthYearResult min, MonthYearResult max)
        {
            return !IsBefore(min) && !IsAfter(max);
        }
    }
}
