using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Localization
{
    /// <summary>
    /// Replaces each term written as "{{term}}" with the wording configured for it. The case of the
    /// term sets the case of the wording: "{{TRUCK}}" upper, "{{Truck}}" title, "{{truck}}" lower.
    /// </summary>
    public class TermLookupService : ITermLookupService
    {
        private static readonly Regex TermPattern = new Regex("{{(?<term>[^{}]+)}}", RegexOptions.Compiled);

        private readonly TermLookupRepository termLookupRepository;

        public TermLookupService(TermLookupRepository termLookupRepository)
        {
            this.termLookupRepository = termLookupRepository;
        }

        public string Replace(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            return TermPattern.Replace(input, match =>
            {
                var term = match.Groups["term"].Value;
                return termLookupRepository.Lookup(term, CaseOf(term));
            });
        }

        private static CaseConversion CaseOf(string term)
        {
            var letters = term.Where(char.IsLetter).ToArray();
            if (letters.Length > 1 && letters.All(char.IsUpper))
            {
                return CaseConversion.Upper;
            }

            return letters.Length > 0 && char.IsUpper(letters[0]) ? CaseConversion.Title : CaseConversion.Lower;
        }
    }
}
