using System.Collections.Generic;
using System.Text.Json.Serialization;
using TelviNix.Mobile.Core;
using Microsoft.Recognizers.Text;
using Microsoft.Recognizers.Text.Number;
using TelviNix.Mobile.Extensions.Domain;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be a serial number and scrubs it as such.
    /// </summary>
    public class FieldValueVoiceEntryPostProcessorSerialNumber : FieldValueVoiceEntryPostProcessorRawAlphaNumeric
    {
        /// <summary>
        /// An empty pattern leaves removal to the base class's handling of an empty pattern.
        /// ScrubAsSerialNumber then does the serial-specific cleanup.
        /// </summary>
        protected override string RemoveCharactersPattern => @"";

        public override string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            // The base result is scrubbed again as a serial number, so the final form depends on
            // ScrubAsSerialNumber as well as the base processing.
            return base.ProcessVoiceEntry(inputText, choices).ScrubAsSerialNumber();
        }
    }
}
