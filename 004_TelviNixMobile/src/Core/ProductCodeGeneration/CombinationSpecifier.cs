/*
 * Parses a combination token such as '{Combo:Type|CAI:5}' into flags that say which asset
 * properties to include, plus a list of custom asset info specifiers. CreateFrom is the parser.
 * Each '|'-separated part either adds a CustomAssetInfoSpecifier or sets one flag through the
 * parserAction table.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    public class CombinationSpecifier
    {
        /// <summary>
        /// Maps each accepted part name to the flag it sets. Lookups are exact and case-sensitive,
        /// so an unknown or differently cased name makes the indexer in CreateFrom throw
        /// KeyNotFoundException rather than the format message.
        /// </summary>
        private static readonly IDictionary<string, Action<string, CombinationSpecifier>> parserAction = new Dictionary<string, Action<string, CombinationSpecifier>>()
        {
            { "AssetFamily", (part, specifier) => specifier.IncludeAssetFamily = true },
            { "Ownership", (part, specifier) => specifier.IncludeOwnership = true },
            { "OwnershipType", (part, specifier) => specifier.IncludeOwnershipType = true },
            { "Type", (part, specifier) => specifier.IncludeAssetType = true },
            { "Liquid", (part, specifier) => specifier.IncludeIsLiquid = true },
        };
        private const string InvalidFormatMessage = "Combination tokens must be in the format '{Combo:part|part|...}'.";

        public IList<CustomAssetInfoSpecifier> CaiList { get; set; }
        public bool IncludeAssetFamily { get; set; }
        public bool IncludeIsLiquid { get; set; }
        public bool IncludeOwnership { get; set; }
        public bool IncludeOwnershipType { get; set; }
        public bool IncludeAssetType { get; set; }

        public CombinationSpecifier()
        {
            this.CaiList = new List<CustomAssetInfoSpecifier>();
        }

        public static CombinationSpecifier CreateFrom(string token)
        {
            if (!token.Contains("Combo:")) 
                throw new Exception(InvalidFormatMessage);

            var parts = token.After(":").Replace("}", "").Split('|');

            var instance = new CombinationSpecifier();

            // A repeated flag part just sets the same flag again, but each repeated CAI part adds
            // another entry. CAI parts here never carry a value specifier, so the delimiter is
            // null and the index is 0. A non-numeric id throws FormatException straight from
            // int.Parse.
            foreach (var part in parts)
            {
                if (part.StartsWith("CAI"))
                {
                    var caiId = int.Parse(part.After(":"));
                    var caipecifier = new CustomAssetInfoSpecifier(caiId, null, 0);
                    instance.CaiList.Add(caipecifier);
                }
                else
                {
                    parserAction[part].Invoke(part, instance);
                }
            }

            return instance;
        }
    }
}
