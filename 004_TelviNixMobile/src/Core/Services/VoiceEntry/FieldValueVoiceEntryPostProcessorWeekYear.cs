using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Core;
using Microsoft.Recognizers.Text;
using Microsoft.Recognizers.Text.DateTime;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be a week in the ISO8601 standard and tried to convert it into a real date.
    /// </summary>
    public class FieldValueVoiceEntryPostProcessorWeekYear : FieldValueVoiceEntryPostProcessorDate
    {
        /// <summary>
        /// Tries a week-plus-year reading first and falls back to ordinary date handling in the
        /// base class. Returns an invariant-culture date string, or null.
        /// </summary>
        public override string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                // Input of four characters or fewer is rejected before any parsing. A null input
                // throws here, and the catch turns that into null.
                if (inputText.Length <= 4)
                {
                    // Not enough data for a date.
                    return null;
                }

                if (TryParseWeekYear(inputText, out DateTime result))
                {
                    return result.ToString(CultureInfo.InvariantCulture);
                }

                // Let the base class handle it as a regular date
                return base.ProcessVoiceEntry(inputText, choices);
            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex);
                return null;

            }
        }

        /// <summary>
        /// Keeps only the digits, then splits them into week and year. Five digits mean a one-digit
        /// week, as in "3 2024" giving week 3. Six digits mean a two-digit week, as in "12/2024"
        /// giving week 12.
        /// </summary>
        private bool TryParseWeekYear(string input, out DateTime result)
        {
            result = DateTime.MinValue;
            // A month name means an ordinary date, which the base class handles.
            foreach (var culture in new[] { CultureInfo.CurrentCulture, CultureInfo.InvariantCulture })
            {
                foreach (string month in culture.DateTimeFormat.MonthNames)
                {
                    if (month.Length > 0 && input.IndexOf(month, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return false;
                    }
                }
            }
            // Digit groups are joined, so text like "week 12 of 2024" also reduces to "122024".
            string cleaned = Regex.Replace(input, @"\D", "");

            // The week is not range-checked. Week 0 gives the Monday before week 1, and large
            // weeks run into the following year.
            if (cleaned.Length == 5 && int.TryParse(cleaned.Substring(0, 1), out int week1) && int.TryParse(cleaned.Substring(1), out int year1))
            {
                result = FirstDateOfWeekISO8601(year1, week1);
                return true;
            }

            if (cleaned.Length == 6 && int.TryParse(cleaned.Substring(0, 2), out int week2) && int.TryParse(cleaned.Substring(2), out int year2))
            {
                result = FirstDateOfWeekISO8601(year2, week2);
                return true;
            }

            return false;
        }

        /// <summary>
        /// ISO week 1 is the week that contains 4 January, and weeks start on Monday.
        /// </summary>
        private DateTime FirstDateOfWeekISO8601(int year, int weekOfYear)
        {
            var jan4 = new DateTime(year, 1, 4);
            // DayOfWeek counts Sunday as 0. When 4 January is a Sunday this lands on the following
            // Monday, 5 January, and the check below moves it back one week.
            var startOfWeek1 = jan4.AddDays(1 - (int)jan4.DayOfWeek);
            // Example: 4 January 2026 is a Sunday, so the first step gives 5 January, which is
            // after 4 January, so week 1 starts on 29 December 2025.
            if (startOfWeek1 > jan4)
            {
                startOfWeek1 = startOfWeek1.AddDays(-7);
            }
            return startOfWeek1.AddDays((weekOfYear - 1) * 7);
        }
    }
}
