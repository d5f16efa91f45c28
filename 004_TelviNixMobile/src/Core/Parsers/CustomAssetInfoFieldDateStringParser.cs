/*
 * Turns a custom asset info date string into a nullable DateTime through the invariant-culture
 * extension.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Parsers;

public class CustomAssetInfoFieldDateStringParser
{
    public static DateTime? Parse(string value)
    {
        return value.ParseAsInvariantDateTime();
    }
}
