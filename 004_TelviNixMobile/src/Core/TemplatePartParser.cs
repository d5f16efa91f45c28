/*
 * Parses the token text found in empty product code templates into specifier objects.
 * CreateSpecifier reads a {CAI:…} token into one custom asset info type id, with an optional
 * [delimiter,index] value selector. CreateCombinationSpecifierFrom reads a {Combo:…} token into a
 * CombinationSpecifier, whose flags and CAI list choose the filters of a product code map lookup.
 * Malformed tokens raise exceptions carrying the format messages defined below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core {
    /// <summary>
    /// Identifies one custom asset info type. When ValueDelimiter is set, only the piece at
    /// zero-based ValueIndex of the split value is used.
    /// </summary>
    public class CustomAssetInfoSpecifier {
        public CustomAssetInfoSpecifier(int customAssetInfoTypeId, char? valueDelimiter, int valueIndex) {
            CustomAssetInfoTypeId = customAssetInfoTypeId;
            ValueDelimiter = valueDelimiter;
            ValueIndex = valueIndex;
        }

        public int CustomAssetInfoTypeId { get; private set; }
        public char? ValueDelimiter { get; private set; }
        public int ValueIndex { get; private set; }
    }

    /// <summary>
    /// Each Include flag adds one filter to a combo lookup. CaiList starts empty, so a token
    /// without CAI parts gives no custom asset info filter.
    /// </summary>
    public class CombinationSpecifier {
        public CombinationSpecifier() {
            CaiList = new List<CustomAssetInfoSpecifier>();
        }

        public IList<CustomAssetInfoSpecifier> CaiList { get; set; }
        public bool IncludeAssetFamily { get; set; }
        public bool IncludeIsLiquid { get; set; }
        public bool IncludeOwnership { get; set; }
        public bool IncludeOwnershipType { get; set; }
        public bool IncludeAssetType { get; set; }
    }

    public class TemplatePartParser {
        private const string InvalidFormatMessage =
            "Custom asset info tokens must contain a numeric id, in the format 'CAI:XX'.";

        private const string InvalidValueSpecifierMessage =
            "The value specifier is optional, but if provided must be in the format [D,I] where D is a single-character delimiter and I is a numeric index value.";

        /// <summary>
        /// Keys are matched exactly and case-sensitively. A Combo part that is not one of these
        /// names and does not start with CAI makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<string, Action<string, CombinationSpecifier>> parserAction =
            new Dictionary<string, Action<string, CombinationSpecifier>> {
                {"AssetFamily", (part, specifier) => specifier.IncludeAssetFamily = true},
                {"Ownership", (part, specifier) => specifier.IncludeOwnership = true},
                {"OwnershipType", (part, specifier) => specifier.IncludeOwnershipType = true},
                {"Type", (part, specifier) => specifier.IncludeAssetType = true},
                {"Liquid", (part, specifier) => specifier.IncludeIsLiquid = true}
            };

        public static CombinationSpecifier CreateCombinationSpecifierFrom(string token) {
            if (!token.Contains("Combo:"))
                throw new Exception(InvalidFormatMessage);

            // The closing brace is removed and the rest is split on '|' into parts.
            var parts =
                token.After(":")
                    .Replace("}", "")
                    .Split('|');

            var specifier = new CombinationSpecifier();
            foreach (var part in parts)
                if (part.StartsWith("CAI")) {
                    // A part such as CAI:12 adds type id 12 with no delimiter and index 0, so
                    // Combo parts take no value selector. A non-numeric id makes int.Parse throw.
                    var cai = new CustomAssetInfoSpecifier(int.Parse(part.After(":")), null, 0);
                    specifier.CaiList.Add(cai);
                } else {
                    parserAction[part](part, specifier);
                }

            return specifier;
        }

        public static CustomAssetInfoSpecifier CreateSpecifier(string token) {
            if (!token.Contains(":"))
                throw new Exception(InvalidFormatMessage);

            // typeId starts at -1, but every path either parses it or throws.
            var typeId = -1;
            char? delimiter = null;
            var index = 0;

            // Handles the bracket form, such as {CAI:12[-,1]}. The bracket text must split on a
            // comma into exactly two parts: a delimiter no longer than one character and a numeric
            // index. The type id is then read between the colon and the opening bracket.
            if (token.Contains("[") && token.Contains("]")) {
                var specifierParts = token.Between("[", "]").First().Split(',');
                if (specifierParts.Count() != 2)
                    throw new Exception(InvalidValueSpecifierMessage);

                var delim = specifierParts[0];
                if (delim.Length > 1)
                    throw new Exception(InvalidValueSpecifierMessage);
                delimiter = delim.ToCharArray().First();

                try {
                    index = int.Parse(specifierParts[1]);
                } catch (FormatException) {
                    throw new Exception(InvalidValueSpecifierMessage);
                }

                try {
                    typeId = int.Parse(token.Between(":", "[").First());
                } catch (FormatException) {
                    throw new Exception(InvalidFormatMessage);
                }
            } else {
                try {
                    // Handles the plain form, such as {CAI:12}, where the id is read between the
                    // colon and the closing brace.
                    typeId = int.Parse(token.Between(":", "}").First());
                } catch (FormatException) {
                    throw new Exception(InvalidFormatMessage);
                }
            }

            return new CustomAssetInfoSpecifier(typeId, delimiter, index);
        }
    }
}
