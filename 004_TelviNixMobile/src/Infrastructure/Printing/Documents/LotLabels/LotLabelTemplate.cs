/*
 * Wraps label template text and is created only through Create. Create removes an optional third
 * segment from custom-record tags, so {CustomRecordData|5|note} becomes {CustomRecordData|5} and
 * matches the keys the populator builds.
 */
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels
{
    public class LotLabelTemplate
    {
        private const string CustomRecordDataCommentSplitPattern = @"(?<=\{)CustomRecordData\|(\d+)(?:\|([^{}]+))?(?=\})";
        public string TemplateText { get; private set; }

        private LotLabelTemplate(string template)
        {
            TemplateText = template;
        }

        public static LotLabelTemplate Create(string template)
        {
            template = Regex.Replace(template, CustomRecordDataCommentSplitPattern, match =>
            {
                var parts = match.Value.Split('|');
                return $"{parts[0]}|{parts[1]}";
            });

            return new LotLabelTemplate(template);
        }
    }
}
