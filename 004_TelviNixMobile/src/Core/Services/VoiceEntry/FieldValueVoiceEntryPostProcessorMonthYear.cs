/*
 * Parses a month and year spoken as digits, after removing colons. Three or four digits are read
 * as MMyy and five or six as MMyyyy, with a leading zero added when the month has one digit.
 * Anything else, including empty input, goes to the Date processor's recognizer, and exceptions
 * give null.
 */
using System.Globalization;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldValueVoiceEntryPostProcessorMonthYear : FieldValueVoiceEntryPostProcessorDate
    {
        public override string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                if (string.IsNullOrEmpty(inputText))
                {
                    return base.ProcessVoiceEntry(inputText, choices);
                }

                string processedText = inputText.Replace(":", "");

                // A single four-digit number that looks like a year is rejected rather than read as MMYY
                if (processedText.Length == 4 && int.TryParse(processedText, out int yearAsInt) && yearAsInt >= 1300)
                {
                    return null;
                }

                // For example, "325" becomes "0325" and parses as month 03, year 25.
                if (processedText.Length == 3 && TryParseExactDate("0" + processedText, "MMyy", out DateTime dtResult0))
                {
                    return dtResult0.ToString(CultureInfo.InvariantCulture);
                }

                // For example, "1299" passes the year check and reads as month 12, year 99.
                if (processedText.Length == 4 && TryParseExactDate(processedText, "MMyy", out DateTime dtResult1))
                {
                    return dtResult1.ToString(CultureInfo.InvariantCulture);
                }

                // For example, "32025" becomes "032025", giving month 03, year 2025.
                if (processedText.Length == 5 && TryParseExactDate("0" + processedText, "MMyyyy", out DateTime dtResult2))
                {
                    return dtResult2.ToString(CultureInfo.InvariantCulture);
                }

                if (processedText.Length == 6 && TryParseExactDate(processedText, "MMyyyy", out DateTime dtResult3))
                {
                    return dtResult3.ToString(CultureInfo.InvariantCulture);
                }

                return base.ProcessVoiceEntry(inputText, choices);
            }
            catch (Exception ex)
            {
                // Log the exception as needed
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Exact invariant parsing accepts only the given digit layout, while AllowWhiteSpaces
        /// tolerates whitespace.
        /// </summary>
        private static bool TryParseExactDate(string input, string format, out DateTime parsedDate)
        {
            return DateTime.TryParseExact(input, format, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsedDate);
        }
    }
}
