/*
 * Compares a tag name to the enum member's name with ordinal, case-insensitive matching.
 */
using System;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public static class TemplateTagTypesExtensions
{
    public static bool Matches(this TemplateTagTypes templateTagType, string tagName) => String.Compare(tagName, templateTagType.ToString(), StringComparison.OrdinalIgnoreCase) == 0;
}
