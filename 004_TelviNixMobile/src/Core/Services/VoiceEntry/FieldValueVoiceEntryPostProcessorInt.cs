using System.Text.Json.Serialization;
using TelviNix.Mobile.Core;
using Microsoft.Recognizers.Text;
using Microsoft.Recognizers.Text.Number;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be an int and tried to convert it into numeric.
    /// </summary>
    public class FieldValueVoiceEntryPostProcessorInt : FieldValueVoiceEntryPostProcessorNumeric
    {
        /// <summary>
        /// A resolved value that has a fraction, such as "2.5", fails int.TryParse, so this returns
        /// null rather than a rounded number.
        /// </summary>
        protected override string ParseValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            // Parses with the current culture. A value outside the int range fails here and yields
            // null.
            var inputIsValid = int.TryParse(value, out int val);
            if (inputIsValid)
            {
                return val.ToString();
            }

            return null;
        }
    }
}
