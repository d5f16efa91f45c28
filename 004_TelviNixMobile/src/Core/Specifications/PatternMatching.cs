/*
 * Matches a value against one or more regular expressions separated by "||", each anchored so it
 * must match the whole value, and maps accounting-system abbreviations to the prefix characters
 * used for customer ids and order numbers.
 */
using System.Text.RegularExpressions;

using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Specifications
{
    public static class PatternMatching
    {
        public static bool MatchesAnyPattern(string patterns, string value)
        {
            // An empty pattern string means no restriction, so any value matches, even an empty
            // one.
            if(patterns.DoesNotHaveValue())
            {
                return true;
            }

            if(value.DoesNotHaveValue())
            {
                return false;
            }

            // For example "A\d+||B.*" gives two patterns; after anchoring "A12" matches the first
            // while "xA12" matches neither, and the first match ends the loop.
            var splitPatterns = patterns.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

            foreach(var splitPattern in splitPatterns)
            {
                var pattern = splitPattern;

                if(!pattern.StartsWith("^"))
                {
                    pattern = "^" + pattern;
                }

                if(!pattern.EndsWith("$"))
                {
                    pattern = pattern + "$";
                }

                var regex = new Regex(pattern);

                if(regex.IsMatch(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The switch is case-sensitive, and any abbreviation not listed, including null, yields
        /// null.
        /// </summary>
        public static string? GetCustomerIdPrefix(string accountingSystemAbbrev)
        {
            switch(accountingSystemAbbrev)
            {
                case "DW":
                case "XX":
                case "SJ":
                    return "+";

                case "TX":
                    return "%";

                default:
                    return null;
            }
        }

        public static string? GetOrderNumberPrefix(string accountingSystemAbbrev)
        {
            return accountingSystemAbbrev switch
            {
                "DW" or "XX" => "%",
                _ => null
            };
        }
    }
}
