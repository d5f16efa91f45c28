/*
 * Matches a spoken value against known choices using FuzzySharp partial-ratio scoring. The input
 * is first replaced through a shared, lazily loaded ListSelection mapping. The top two matches
 * then decide: the best wins only if it scores at least 50 and, when there is a runner-up, beats
 * it by more than 10 points. Otherwise the input is returned, and ClearCache forces the mapping to
 * reload.
 */
using FuzzySharp;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldValueVoiceEntryPostProcessorKnownValues : FieldValueVoiceEntryPostProcessor
    {
        private static readonly object ListSelectionMappingsLock = new object();

        private const int MinimumScore = 50;
        private const int MultiChoiceDistinctMargin = 10;

        /// <summary>
        /// The field is static, so all instances share one mapping, which is loaded and cleared
        /// under ListSelectionMappingsLock.
        /// </summary>
        private static Dictionary<string, string> listSelectionMappings;

        public override string ProcessVoiceEntry(string inputText, List<string> choices)
        {
            try
            {
                // With no choices there is nothing to match, so the general cleanup runs instead.
                if (choices.None())
                {
                    return base.ProcessVoiceEntry(inputText, choices);
                }

                if (ListSelectionMappings.TryGetValue(inputText, out string mappedText))
                {
                    inputText = mappedText;
                }

                // Diacritic removal is skipped for en-US, the same culture check the field-name
                // processor uses.
                Func<string, string> processorFunc = Thread.CurrentThread.CurrentUICulture.Name == "en-US" ? null : FieldProcessorUtils.RemoveDiacritics;
                var bestResults = Process.ExtractTop(inputText, choices, processorFunc, new FuzzySharp.SimilarityRatio.Scorer.StrategySensitive.PartialRatioScorer(), 2)?.OrderByDescending(m => m.Score).ToList();

                if (bestResults == null || bestResults.Count == 0)
                {
                    return inputText;
                }
                var firstResult = bestResults[0];

                if (firstResult.Score < MinimumScore)
                {
                    return inputText;
                }

                if (bestResults.Count == 1)
                {
                    return firstResult.Value;
                }

                var secondResult = bestResults[1];
                // For example, scores 80 and 65 differ by 15, so the first wins. Scores 80 and 72
                // differ by only 8, so the input is kept.
                if (firstResult.Score - secondResult.Score > MultiChoiceDistinctMargin)
                {
                    return firstResult.Value;
                }

                return inputText;
            }
            catch (Exception ex)
            {
                // Log the exception and return the original input text
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
                return inputText;
            }
        }

        public static void ClearCache()
        {
            lock (ListSelectionMappingsLock)
            {
                listSelectionMappings = null;
            }
        }

        protected virtual Dictionary<string, string> ListSelectionMappings
        {
            get
            {
                // The outer null test avoids taking the lock on later reads, and the inner one
                // stops two threads from both loading.
                if (listSelectionMappings == null)
                {
                    lock (ListSelectionMappingsLock)
                    {
                        if (listSelectionMappings == null)
                        {
                            LoadListSelectionMappings();
                        }
                    }
                }
                return listSelectionMappings;
            }
        }

        /// <summary>
        /// A failed load is logged and leaves an empty dictionary, so lookups find no mapping
        /// instead of retrying.
        /// </summary>
        private void LoadListSelectionMappings()
        {
            try
            {
                listSelectionMappings = IoC.Resolve<Data.Repositories.Reference.IVoiceEntryMappingRepository>()
                    .GetMappingDictionaryByType(Models.VoiceEntryMappingType.ListSelection);
            }
            catch (Exception ex)
            {
                // Log the exception
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);

                // Initialize an empty dictionary to prevent further errors
                listSelectionMappings = [];
            }
        }
    }
}
