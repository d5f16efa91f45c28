/*
 * Turns spoken text into a numeric field value. It runs number recognition for the current
 * culture, takes the first match's resolved value and passes it to a subclass's ParseValue. No
 * match, a rejected value or any exception yields null, and exceptions are reported to the
 * resolved IEventTracker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelviNix.Mobile.Core;
using Microsoft.Recognizers.Text;
using Microsoft.Recognizers.Text.Number;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be a numeric and tried to convert it into numeric.
    /// </summary>
    public abstract class FieldValueVoiceEntryPostProcessorNumeric : IVoiceEntryPostProcessor
    {
        /// <summary>
        /// Receives the resolved text, which may be null; returning null rejects the entry.
        /// </summary>
        protected abstract string ParseValue(string value);

        public string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                //find possible model results from the input text
                var cultureInfo = CultureInfo.CurrentCulture;
                List<ModelResult> possibleNumbers = NumberRecognizer.RecognizeNumber(inputText, cultureInfo.Name);

                if (possibleNumbers.Count > 0)
                {
                    var choice = possibleNumbers[0];

                    // Resolution is cast to SortedDictionary. A different type or a missing value
                    // key throws and lands in the catch, giving null.
                    var firstValue = ((SortedDictionary<string, object>)choice.Resolution)["value"]?.ToString();
                    var postProcessedValue = ParseValue(firstValue);

                    return postProcessedValue;
                }

                return null;

            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex);
                return null;
            }
        }
    }
}
