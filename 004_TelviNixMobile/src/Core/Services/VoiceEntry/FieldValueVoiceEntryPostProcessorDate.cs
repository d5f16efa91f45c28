/*
 * Turns spoken date text into a date string using Microsoft.Recognizers.Text for the current
 * culture. ProcessVoiceEntry walks the resolution values of the first recognized entity. It
 * prefers an exact value, then a range start, then a timex duration handled by HandleTimexFormat.
 * It returns null when nothing usable is found or on any exception, and the MonthYear subclass
 * uses it as a fallback.
 */
using Microsoft.Recognizers.Text.DateTime;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldValueVoiceEntryPostProcessorDate : IVoiceEntryPostProcessor
    {
        public virtual string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                var cultureInfo = CultureInfo.CurrentCulture;
                var result = DateTimeRecognizer.RecognizeDateTime(inputText, cultureInfo.Name);

                // Only the first recognized entity is used, so later matches in the same utterance
                // are ignored.
                if (result.Count > 0 && result[0].Resolution != null)
                {
                    foreach (var dict in (List<Dictionary<string, string>>)result[0].Resolution["values"])
                    {
                        // Values are parsed with the current culture and written in invariant
                        // format, so callers receive a culture-independent string.
                        if (dict.TryGetValue("value", out string value) && DateTime.TryParse(value, out DateTime parsedDate))
                        {
                            // Return the full date with day in the invariant culture format
                            return parsedDate.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (dict.TryGetValue("start", out string start) && DateTime.TryParse(start, out DateTime parsedStartDate))
                        {
                            return parsedStartDate.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (dict.TryGetValue("timex", out string timex))
                        {
                            return HandleTimexFormat(timex);
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Log the exception as needed
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Converts a duration timex of years, months, weeks or days into the month and year that
        /// lie that far ahead of today. For example, "P3W" adds 21 days, and the result is
        /// formatted as "MMM yyyy". Null, blank or other timex shapes give null.
        /// </summary>
        private string HandleTimexFormat(string timex)
        {
            if (string.IsNullOrWhiteSpace(timex))
            {
                return null;
            }

            DateTime now = DateTime.Today; // Using Today for day-granularity

            // Example of formats: "P1M", "P1W", "P1Y", etc.
            // Check for year
            if (Regex.IsMatch(timex, @"^P\d+Y$"))
            {
                // Each pattern allows only one digit run, so the first \d+ match is the whole
                // count.
                int years = int.Parse(Regex.Match(timex, @"\d+").Value);
                DateTime futureDate = now.AddYears(years);
                return futureDate.ToString("MMM yyyy", CultureInfo.InvariantCulture);
            }
            if (Regex.IsMatch(timex, @"^P\d+M$"))
            {
                int months = int.Parse(Regex.Match(timex, @"\d+").Value);
                DateTime futureDate = now.AddMonths(months);
                return futureDate.ToString("MMM yyyy", CultureInfo.InvariantCulture);
            }
            if (Regex.IsMatch(timex, @"^P\d+W$"))
            {
                int weeks = int.Parse(Regex.Match(timex, @"\d+").Value);
                DateTime futureDate = now.AddDays(weeks * 7);
                return futureDate.ToString("MMM yyyy", CultureInfo.InvariantCulture);
            }
            if (Regex.IsMatch(timex, @"^P\d+D$"))
            {
                int days = int.Parse(Regex.Match(timex, @"\d+").Value);
                DateTime futureDate = now.AddDays(days);
                return futureDate.ToString("MMM yyyy", CultureInfo.InvariantCulture);
            }

            return null;
        }
    }
}
