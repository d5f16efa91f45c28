/*
 * Splits a product code template into its brace-delimited tokens and classifies each one as an
 * asset family name, custom asset info or combination token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    public class ProductCodeTemplate
    {
        /// <summary>
        /// Matches from "{" to the first "}", so "{AssetFamilyName}-{CAI:Size}" yields two tokens,
        /// and text outside braces is ignored.
        /// </summary>
        private static readonly Regex TokenRegex = new Regex("({[^}]*})", RegexOptions.Compiled);

        private readonly string template;

        public ProductCodeTemplate(string template)
        {
            this.template = template;
        }

        public IEnumerable<(string Token, ProductCodeToken ParsedToken)> Tokens()
        {
            // Lazy: Classify runs only as the result is enumerated, so an unsupported token throws
            // at that point.
            return TokenRegex.Matches(template).Select(match => (match.Value, Classify(match.Value)));
        }

        private static ProductCodeToken Classify(string token)
        {
            if (token == "{AssetFamilyName}")
            {
                return new AssetFamilyNameToken();
            }

            if (token.StartsWith("{CAI:"))
            {
                return new CustomAssetInfoToken(CustomAssetInfoSpecifier.CreateFrom(token));
            }

            if (token.StartsWith("{Combo:"))
            {
                return new CombinationToken(CombinationSpecifier.CreateFrom(token));
            }

            // Any other braced token, such as a misspelled name, fails the enumeration.
            throw new ArgumentOutOfRangeException("Token is not supported: " + token);
        }
    }
}
