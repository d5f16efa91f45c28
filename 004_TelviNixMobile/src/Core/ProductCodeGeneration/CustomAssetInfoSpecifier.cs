/*
 * Parses one custom asset info token, either '{CAI:12}' or with a value specifier such as
 * '{CAI:12[-,1]}', into an id, an optional delimiter character and a value index, all fixed after
 * construction. A bad id raises InvalidFormatMessage, and a bad bracket content raises
 * InvalidValueSpecifierMessage.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    public class CustomAssetInfoSpecifier
    {
        private const string InvalidFormatMessage = "Custom asset info tokens must contain a numeric id, in the format 'CAI:XX'.";
        private const string InvalidValueSpecifierMessage = "The value specifier is optional, but if provided must be in the format [D,I] where D is a single-character delimiter and I is a numeric index value.";

        public int CustomAssetInfoTypeId { get; private set; }
        public char? ValueDelimiter { get; private set; }
        public int ValueIndex { get; private set; }

        public CustomAssetInfoSpecifier(int customAssetInfoTypeId, char? valueDelimiter, int valueIndex)
        {
            CustomAssetInfoTypeId = customAssetInfoTypeId;
            ValueDelimiter = valueDelimiter;
            ValueIndex = valueIndex;
        }

        public static CustomAssetInfoSpecifier CreateFrom(string token)
        {
            if (!token.Contains(":")) throw new Exception(InvalidFormatMessage);
            // The -1 is never returned, because each branch below either assigns caiId or throws.
            var caiId = -1;
            char? delimiter = null;
            var index = 0;

            // This path needs both brackets. A token with only one of them falls to the else
            // branch, where the id parse fails and the format message is thrown.
            if (token.Contains("[") && token.Contains("]"))
            {
                // For '{CAI:12[-,1]}' the bracket text splits into '-' and '1', giving delimiter
                // '-' and index 1. The text between ':' and '[' then gives id 12.
                var parts = token.Between("[", "]").First().Split(',');
                if (parts.Length != 2) throw new Exception(InvalidValueSpecifierMessage);
                var delimiterPart = parts[0];
                if (delimiterPart.Length > 1) throw new Exception(InvalidValueSpecifierMessage);
                delimiter = delimiterPart.ToCharArray().First();
                try
                {
                    index = int.Parse(parts[1]);
                }
                catch (FormatException)
                {
                    throw new Exception(InvalidValueSpecifierMessage);
                }

                try
                {
                    caiId = int.Parse(token.Between(":", "[").First());
                }
                catch (FormatException)
                {
                    throw new Exception(InvalidFormatMessage);
                }
            }
            else
            {
                try
                {
                    // Without brackets the id is read up to '}', so the token needs its closing
                    // brace for the id to parse.
                    caiId = int.Parse(token.Between(":", "}").First());
                }
                catch (FormatException)
                {
                    throw new Exception(InvalidFormatMessage);
                }
            }

            return new CustomAssetInfoSpecifier(caiId, delimiter, index);
        }
    }
}
