/*
 * Looks up one custom value by type id in a collection of custom info entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public static class CustomInfoExtensions
    {
        public static string ValueForTypeId(this IEnumerable<CustomInfo> customInfo, int typeId)
        {
            // The first entry in enumeration order wins on duplicates. A null collection, no match
            // or a null Value all give an empty string.
            return customInfo?.FirstOrDefault(ci => ci.TypeId == typeId)?.Value ?? string.Empty;
        }
    }
}
