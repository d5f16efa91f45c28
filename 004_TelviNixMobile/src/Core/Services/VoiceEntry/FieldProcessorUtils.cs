/*
 * Strips accents from text, so "é" becomes "e", by decomposing to FormD, dropping non-spacing
 * combining marks and recomposing what remains.
 */
using System.Globalization;
using System.Text;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldProcessorUtils
    {
        public static string RemoveDiacritics(string text)
        {
            var normalizedString = text.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();
            foreach (var c in normalizedString)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }
            // Recomposing to FormC puts the remaining characters back into their usual composed
            // form.
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
