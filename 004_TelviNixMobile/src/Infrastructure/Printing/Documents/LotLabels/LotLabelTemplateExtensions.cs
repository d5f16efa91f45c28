/*
 * Removes every custom-record tag left in label text, such as {CustomRecordData|7}; a third
 * segment matches only if it is made of word characters.
 */
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels
{
    public static class LotLabelTemplateExtensions
    {
        private const string CustomRecordDataPattern = @"\{CustomRecordData\|\d+(?:\|\w+)?\}";

        public static string ReplaceCustomRecordDataTagsWithEmptyStrings(this string source)
        {
            return Regex.Replace(source, CustomRecordDataPattern, string.Empty);
        }
    }
}
