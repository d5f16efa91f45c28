using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;
using TelviNix.Mobile.Core;
using Microsoft.Recognizers.Text;
using Microsoft.Recognizers.Text.Number;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be decimal and tried to convert it into numeric.
    /// </summary>
    public class FieldValueVoiceEntryPostProcessorDecimal : FieldValueVoiceEntryPostProcessorNumeric
    {
        /// <summary>
        /// Reads the recognizer's value with the invariant culture, where the decimal point is
        /// always '.', then formats it for the current culture. Returns null when it does not
        /// parse.
        /// </summary>
        protected override string ParseValue(string value)
        {
            // For Decimal we assume the input is always invariant. We then convert to the target culture
            var inputIsValid = decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal val);
            if (inputIsValid)
            {
                // Example: "3.5" parses to 3.5 and comes out as "3,5" under a culture that uses a
                // comma decimal separator.
                return val.ToString(CultureInfo.CurrentCulture);
            }

            return null;
        }
    }
}
