/*
 * Compares a tag name with an enum member's name using an ordinal, case-insensitive test, so
 * "literal" and "LITERAL" both match Literal.
 */
using System;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public static class TemplateTagTypesExtensions
    {
        public static bool Matches(this TemplateTagTypes templateTagType, string tagName)
        {
            return string.Compare(tagName, templateTagType.ToString(),
                StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
