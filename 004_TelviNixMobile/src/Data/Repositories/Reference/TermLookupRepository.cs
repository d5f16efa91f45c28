/*
 * Translates term keys into display text from the reference database and applies the requested
 * case conversion. Results are cached per lower-cased key in a concurrent dictionary, and misses
 * are cached as well, so a term is normally queried once until ClearCache empties the cache. A
 * term with no stored value, or whose query fails, resolves to its own lower-cased key.
 */
using System;
using System.Collections.Concurrent;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class TermLookupRepository : BaseRepository<TermLookupTable, TermLookupTable>
    {
        ///Keep a dictionary of query results -if table changes, would need restart.
        private readonly ConcurrentDictionary<string, string> cachedTerms = new();

        public TermLookupRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        public string Lookup(string term, CaseConversion caseConversion)
        {
            var termValue = GetTermValue(term);

            return ConvertCase(caseConversion, termValue);
        }

        public void ClearCache()
        {
            cachedTerms.Clear();
        }

        private static string ConvertCase(CaseConversion conversion, string termValue)
        {
            return conversion switch
            {
                CaseConversion.Title => termValue.ToTitleCase(),
                CaseConversion.Upper => termValue.ToUpper(),
                CaseConversion.Lower => termValue,
                _ => termValue
            };
        }

        private string GetTermValue(string term)
        {
            // Lower-casing makes "Truck" and "TRUCK" share one cache entry, and the database is
            // searched with that lower-cased key.
            var key = term.ToLower();

            return cachedTerms.TryGetValue(key, out var termValue) ? termValue : RetrieveAndCache(key);
        }

        private string RetrieveAndCache(string invariantTermKey)
        {
            // The fallback is cached too, so a term that is missing is not queried again on later
            // calls.
            var databaseResult = GetFromDatabase(invariantTermKey) ?? invariantTermKey;
            cachedTerms[invariantTermKey] = databaseResult;
            return databaseResult;
        }

        private string GetFromDatabase(string term)
        {
            try
            {
                // Only the first matching row is used.
                var model = GetFirstItemAsModel(tl => tl.Key == term);

                return model?.Value ?? term;
            }
            catch (Exception)
            {
                // Any exception resolves to the key itself, and RetrieveAndCache then caches that
                // value like a real one.
                return term;
            }
        }

        /// <summary>
        /// The table type doubles as the model, so conversion hands the row back unchanged.
        /// </summary>
        protected override TermLookupTable ConvertToModel(TermLookupTable table)
        {
            return table;
        }
    }
}
