using FuzzySharp;
using FuzzySharp.Extractor;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Maps a spoken field name to the closest listed choice; input that matches poorly is returned
    /// unchanged.
    /// </summary>
    public class FieldNameVoiceEntryPostProcessorFuzzySharp : IVoiceEntryPostProcessor
    {
        /// <summary>
        /// FuzzySharp scores run from 0 to 100, so a match needs at least half similarity.
        /// </summary>
        private const int MinimumScore = 50;

        public string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                ExtractedResult<string> bestResult;

                // Note: The current version of FuzzySharp.net has a bug when using the RemoveDiacritics function for English (US) language,
                // which causes a system.ArgumentOutOfRangeException error. To avoid this error, we should avoid using this function for English (US) language.
                if (Thread.CurrentThread.CurrentUICulture.Name == "en-US")
                {
                    bestResult = Process.ExtractOne(inputText, choices);
                }
                else
                {
                    bestResult = Process.ExtractOne(inputText, choices, FieldProcessorUtils.RemoveDiacritics);
                }
                
                if (bestResult != null && bestResult.Score >= MinimumScore)
                {
                    return bestResult.Value;
                }

                // A weak match keeps the raw input rather than guessing a choice.
                return inputText;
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
