/*
 * Default cleanup for spoken field values. It joins digits split by spaces, removes spaces between
 * letters and digits, and strips the characters matched by an overridable pattern. If any step
 * throws, it returns the input unchanged.
 */
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldValueVoiceEntryPostProcessor : IVoiceEntryPostProcessor
    {
        protected virtual string RemoveCharactersPattern => @"[:\^~]";

        public virtual string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                // Joins digit groups, so "12 34" becomes "1234".
                string processedText = Regex.Replace(inputText, @"(?<=\d)\s+(?=\d)", "");
                // Remove spaces between words and numbers
                processedText = Regex.Replace(processedText, @"(?<=\p{L})\s+(?=\d)|(?<=\d)\s+(?=\p{L})", "");
                // A subclass can return null or empty from the pattern to skip the removal step.
                if (!string.IsNullOrEmpty(RemoveCharactersPattern))
                {
                    processedText = Regex.Replace(processedText, RemoveCharactersPattern, "");
                }
                return processedText;
            }
            catch (Exception ex)
            {
                // Log the exception and return the original input text
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
                return inputText;
            }
        }
    }
}
