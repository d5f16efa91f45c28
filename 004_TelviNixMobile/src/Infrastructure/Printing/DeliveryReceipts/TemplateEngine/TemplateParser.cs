/*
 * Turns a receipt template string into a TemplateDocument by cutting it into sections and asking
 * TemplateTagFactory to build a tag for each {…} token. Parse creates a fresh document in the
 * document field and fills its header from {HEAD}…{/HEAD}. It then splits {BODY…}…{/BODY} into the
 * body list and the nested item and summary lists, and fills the footer from {FOOT}…{/FOOT}. After
 * that, page settings such as lines per page, line spacing, body line count, fonts and code page
 * are read from the first matching tag anywhere in the template. The Set* helpers write into the
 * shared document field, so they rely on Parse having created it first.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure.Interfaces;

    public class TemplateParser
    {
        /// <summary>
        /// Singleline lets .*? run across line breaks, so a section or token can span many lines,
        /// and IgnoreCase makes {head} and {HEAD} match alike.
        /// </summary>
        private const RegexOptions ParserRegexOptions = RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;

        /// <summary>
        /// Holds the document under construction; each Parse replaces it and returns this same
        /// object, and every Set* method writes into it.
        /// </summary>
        private TemplateDocument document;

        private readonly TemplateTagFactory templateTagFactory;

        public TemplateParser(TemplateTagFactory templateTagFactory)
        {
            this.templateTagFactory = templateTagFactory;
        }

        public TemplateDocument Parse(string template)
        {
            // A new document per call keeps tags from an earlier Parse out of this result.
            this.document = new TemplateDocument();

            // Only the first {HEAD}…{/HEAD} is read; if there is none, the header list stays
            // empty.
            this.AddTagsForSectionWithNoNesting("HEAD", template, this.document.Header, CurrentSection.Header);

            // Maps each body-level section to the document's own list, so AddBodyTags fills those
            // lists in place and the returned document holds the tags without copying; Header and
            // Footer are filled separately and are not keys here.
            var tagSectionLists = new Dictionary<CurrentSection, List<TemplateTag>>
                                  {
                                      {CurrentSection.Body, this.document.Body},
                                      {CurrentSection.Items, this.document.Items},
                                      {CurrentSection.AssetItems, this.document.AssetItems},
                                      {CurrentSection.HardGoodItems, this.document.HardGoodItems},
                                      {CurrentSection.DeliveredAssets, this.document.DeliveredAssets},
                                      {CurrentSection.ReturnedAssets, this.document.ReturnedAssets},
                                      {CurrentSection.DeliveredNotScannedAssets, this.document.DeliveredNotScannedAssets},
                                      {CurrentSection.ReturnedNotScannedAssets, document.ReturnedNotScannedAssets },
                                      {CurrentSection.NotScannedsByTypeSummary, this.document.NotScannedsByTypeSummary},
                                      {CurrentSection.UniqueDeliveredSummary, this.document.UniqueDeliveredSummary},
                                      {CurrentSection.UniqueReturnedSummary, this.document.UniqueReturnedSummary},
                                      {CurrentSection.DeliveredAssetsByProductCode, this.document.DeliveredAssetsByProductCode},
                                      {CurrentSection.ReturnedAssetsByProductCode, this.document.ReturnedAssetsByProductCode},
                                      {CurrentSection.DeliveredHardGoodsByProductCode, this.document.DeliveredHardGoodsByProductCode},
                                      {CurrentSection.DangerousGoodsDeclaration, this.document.DangerousGoodsDeclaration},
                                      {CurrentSection.OrderCharges, this.document.OrderCharges },
                                      {CurrentSection.BulkDeliveries, this.document.BulkDeliveries},
                                      {CurrentSection.BulkDeliveriesHeader, this.document.BulkDeliveriesHeader},
                                      {CurrentSection.CashOrder, this.document.CashOrder},
                                      {CurrentSection.PricingRequired, this.document.PricingRequired}
                                  };

            this.AddBodyTags(template, tagSectionLists);
            this.AddTagsForSectionWithNoNesting("FOOT", template, this.document.Footer, CurrentSection.Footer);

            // These settings are searched for across the whole template, not within one section;
            // each takes the first matching tag, and a missing tag leaves that document value as
            // it was.
            this.SetLinesPerPageAndDocumentVersion(template);
            this.SetLineSpacing(template);
            this.SetLinesInBody(template);
            this.SetFonts(template);
            this.SetEncoding(template);

            return this.document;
        }

        private void AddTagsForSectionWithNoNesting(string section, string template, List<TemplateTag> sectionTags, CurrentSection currentSection)
        {
            // Matches {HEAD}…{/HEAD} or {FOOT}…{/FOOT}; the lazy .*? ends at the first closing
            // marker, and only the first such section is used.
            var regex = new Regex("{{{0}}}(?<sectionContent>.*?){{/{0}}}".FormatUsing(section), ParserRegexOptions);
            var match = regex.Match(template);

            if (! match.Success)
                return;
            
            // Every {…} token inside the section becomes a tag, in the order it appears.
            this.AddTags(sectionTags, match.Groups["sectionContent"].Value, currentSection);
        }

        private void AddBodyTags(string template, Dictionary<CurrentSection, List<TemplateTag>> sectionTagLists)
        {
            // The opening {BODY…} may carry extra text after BODY, which SetLinesInBody reads
            // separately; only the text up to the first {/BODY} is scanned.
            var bodyRegex = new Regex("{BODY.*?}(?<bodyTags>.*?){/BODY}", ParserRegexOptions);
            // [^}]+ keeps a match within one token, so it cannot run past that token's own closing
            // brace.
            var tagRegex = new Regex("{(?<tagName>[^}]+)}", ParserRegexOptions);
            var bodyRegexMatches = bodyRegex.Match(template);

            if ( ! bodyRegexMatches.Success)
                return;

            // Offset into the bodyTags text at which the next token search starts.
            var index = 0;

            // Tag types that open a nested section; any other token in the body is treated as a
            // plain body tag.
            var tagTypesToSectionLists = new Dictionary<TemplateTagTypes, CurrentSection>
                                         {
                                             {TemplateTagTypes.Items, CurrentSection.Items},
                                             {TemplateTagTypes.AssetItems, CurrentSection.AssetItems},
                                             {TemplateTagTypes.HardGoodItems, CurrentSection.HardGoodItems},
                                             {TemplateTagTypes.DeliveredAssets, CurrentSection.DeliveredAssets},
                                             {TemplateTagTypes.ReturnedAssets, CurrentSection.ReturnedAssets},
                                             {TemplateTagTypes.DeliveredNotScannedAssets, CurrentSection.DeliveredNotScannedAssets},
                                             {TemplateTagTypes.ReturnedNotScannedAssets, CurrentSection.ReturnedNotScannedAssets},
                                             {TemplateTagTypes.NotScannedsByTypeSummary, CurrentSection.NotScannedsByTypeSummary},
                                             {TemplateTagTypes.UniqueDeliveredSummary, CurrentSection.UniqueDeliveredSummary},
                                             {TemplateTagTypes.UniqueReturnedSummary, CurrentSection.UniqueReturnedSummary},
                                             {TemplateTagTypes.DeliveredAssetsByProductCode, CurrentSection.DeliveredAssetsByProductCode},
                                             {TemplateTagTypes.ReturnedAssetsByProductCode, CurrentSection.ReturnedAssetsByProductCode},
                                             {TemplateTagTypes.DeliveredHardGoodsByProductCode, CurrentSection.DeliveredHardGoodsByProductCode},
                                             {TemplateTagTypes.DangerousGoodsDeclaration, CurrentSection.DangerousGoodsDeclaration},
                                             {TemplateTagTypes.OrderCharges, CurrentSection.OrderCharges },
                                             {TemplateTagTypes.BulkDeliveries, CurrentSection.BulkDeliveries},
                                             {TemplateTagTypes.BulkDeliveriesHeader, CurrentSection.BulkDeliveriesHeader},
                                             {TemplateTagTypes.CashOrder, CurrentSection.CashOrder},
                                             {TemplateTagTypes.PricingRequired, CurrentSection.PricingRequired}
                                         };

            // Each pass consumes one token or one whole nested section and moves index past it;
            // the loop ends through the break below once no token is left after index.
            while (index < bodyRegexMatches.Value.Length)
            {
                var match = tagRegex.Match(bodyRegexMatches.Groups["bodyTags"].Value, index);

                if (! match.Success)
                    break;

                index = match.Index + match.Length;

                // The part before the first | names the tag, so Items|5 gives Items; the whole
                // token is still what reaches the factory.
                var tagName = match.Groups["tagName"].Value.Split('|')[0];

                CurrentSection currentSection;
                TemplateTagTypes tagType;

                // A token opens a section only if its name parses as a TemplateTagTypes value that
                // is also a key in the map above.
                if (tagName.TryParseEnum(out tagType) && tagTypesToSectionLists.TryGetValue(tagType, out currentSection))
                {
                    // Searches for the first {/Name} after the opener, so the section ends at the
                    // earliest matching closer.
                    var tagSectionEndMatch = new Regex("{{/{0}}}".FormatUsing(tagName), ParserRegexOptions).Match(bodyRegexMatches.Groups["bodyTags"].Value, index);

                    // Without a closer nothing is added for the opener, and scanning resumes just
                    // after it, so the tokens that follow are read as plain body tags.
                    if (tagSectionEndMatch.Success)
                    {
                        // Every token between opener and closer goes to the section's list, even
                        // another section's markers. For {Items|5}{T1}{T2}{/Items}{T3}, T1 and T2
                        // go to Items, while {Items|5} and then T3 go to Body.
                        this.AddTags(sectionTagLists[currentSection], bodyRegexMatches.Groups["bodyTags"].Value.Substring(index, tagSectionEndMatch.Index - index), currentSection);
                        // The opener itself is added to Body, so Body keeps the section's position
                        // among the body tags.
                        this.AddTags(sectionTagLists[CurrentSection.Body], match.Value, CurrentSection.Body);

                        // Jumps past the closer so the section's inner tokens are not read again
                        // as body tags.
                        index = tagSectionEndMatch.Index + tagSectionEndMatch.Length;
                    }
                }
                else
                {
                    // match.Value keeps the braces, which AddTags needs in order to find the token
                    // again.
                    this.AddTags(sectionTagLists[CurrentSection.Body], match.Value, CurrentSection.Body);
                }
            }
        }

        private void AddTags(List<TemplateTag> sectionTags, string sectionContent, CurrentSection currentSection)
        {
            // The lazy .*? takes each {…} token separately; the tag group is the text between the
            // braces.
            var tagRegex = new Regex("{(?<tag>.*?)}", ParserRegexOptions);

            foreach (Match match in tagRegex.Matches(sectionContent))
            {
                AddTag(sectionTags, currentSection, match);
            }
        }

        private void AddTag(List<TemplateTag> sectionTags, CurrentSection currentSection, Match tagMatch)
        {
            var tagContent = tagMatch.Groups["tag"];

            // A null from the factory drops the token without any report.
            var templateTag = templateTagFactory.CreateTagFrom(tagContent.Value);

            if (templateTag == null)
                return;

            // Logo tags are kept only in the header and footer; anywhere else an event is recorded
            // through the resolved IEventTracker and the tag is skipped, and parsing carries on.
            if (templateTag.TagType == TemplateTagTypes.Logo && ! (currentSection == CurrentSection.Header || currentSection == CurrentSection.Footer))
            {
                IoC.Resolve<IEventTracker>().Track("Template parsing error", "TemplateParsingError", "Logo is only supported in the header and footer sections.");
                return;
            }

            sectionTags.Add(templateTag);
        }

        private void SetLinesPerPageAndDocumentVersion(string template)
        {
            // Takes the first {Template…} token: its Size becomes lines per page and its
            // TextToPrint the document version.
            var templateTag = this.GetTagFor(template, TemplateTagTypes.Template);

            if (templateTag == null)
                return;

            document.LinesPerPage = templateTag.Size;
            document.DocumentVersion = templateTag.TextToPrint;
        }

        private void SetLineSpacing(string template)
        {
            // Takes the first {Linespacing…} token, in any letter case, and uses its Size as the
            // line spacing.
            var templateTag = this.GetTagFor(template, TemplateTagTypes.Linespacing);

            if (templateTag == null)
                return;

            document.LineSpacing = templateTag.Size;
        }

        private void SetLinesInBody(string template)
        {
            // The token content only needs to start with Body in any case, so the opening {BODY…}
            // marker itself is matched, and its Size becomes the body line count.
            var templateTag = this.GetTagFor(template, TemplateTagTypes.Body);

            if (templateTag == null)
                return;

            document.LinesInBody = templateTag.Size;
        }

        private void SetFonts(string template)
        {
            // The single Font entry is added to Fonts before any PrinterFont entries.
            this.SetFont(template);
            this.SetPrinterFonts(template);
        }

        private void SetFont(string template)
        {
            var templateTag = this.GetTagFor(template, TemplateTagTypes.Font);

            if (templateTag == null)
                return;

            // This entry has no PrinterType, unlike the ones SetPrinterFonts adds.
            this.document.Fonts.Add(new PrinterFont { Code = templateTag.FontCode, Scale = templateTag.Size});
        }

        private void SetPrinterFonts(string template)
        {
            // Reads every {PrinterFont…} token in template order; null results from the factory
            // are dropped, and ToArray runs the deferred query once.
            var templateTags = this.GetMultipleTagsFor(template, TemplateTagTypes.PrinterFont).Where(t => t != null).ToArray();

            if ( templateTags.None())
                return;

            foreach (var templateTag in templateTags)
            {
                this.document.Fonts.Add(new PrinterFont{ PrinterType = templateTag.PrinterType, Code = templateTag.FontCode, Scale = templateTag.Size});
            }
        }

        private void SetEncoding(string template)
        {
            var tag = this.GetTagFor(template, TemplateTagTypes.CodePage);

            if (tag == null)
                return;

            int codePage;

            // A code page that isn't a whole number leaves document.CodePage as it was.
            if (int.TryParse(tag.CodePage, out codePage))
                this.document.CodePage = codePage;
        }

        private TemplateTag GetTagFor(string template, TemplateTagTypes tagType)
        {
            var tagContent = ParseTagContentFor(template, tagType);

            // No match gives an empty string, which becomes null rather than being passed to the
            // factory.
            return tagContent.DoesNotHaveValue() ? null : this.templateTagFactory.CreateTagFrom(tagContent);
        }

        private static string ParseTagContentFor(string template, TemplateTagTypes tagType)
        {
            var match = GetRegexFor(tagType).Match(template);

            // Only the first match counts; the tag group is the text inside the braces, beginning
            // with the type name.
            return !match.Success ? string.Empty : match.Groups["tag"].Value;
        }

        private IEnumerable<TemplateTag> GetMultipleTagsFor(string template, TemplateTagTypes tagType)
        {
            return ParseMultipleTagContentFor(template, tagType).Select(tc => this.templateTagFactory.CreateTagFrom(tc));
        }

        private static IEnumerable<string> ParseMultipleTagContentFor(string template, TemplateTagTypes tagType)
        {
            var matches = GetRegexFor(tagType).Matches(template);

            // Yields each token's text in template order; the Select is deferred, so the texts are
            // produced when the caller enumerates the result.
            return matches.Count == 0 ? new string[0] : // no matches
                        matches.OfType<Match>().Where(m => m.Success).Select(m => m.Groups["tag"].Value);
        }

        private static Regex GetRegexFor(TemplateTagTypes tagType)
        {
            // Builds a pattern such as {(?<tag>Font.*?)} from the enum name: the name only has to
            // begin the token, in any case, so {Font|…} and any longer name starting with Font
            // both match. A new Regex is built on each call.
            return new Regex("{{(?<tag>{0}.*?)}}".FormatUsing(tagType), ParserRegexOptions);
        }

        /// <summary>
        /// Keys the per-section tag lists; AddTag checks it to allow logos only in Header and
        /// Footer.
        /// </summary>
        private enum CurrentSection
        {
            Header, // {HEAD} ---- {/HEAD}
            Body, // {BODY} ---- {/BODY}
            Items,
            AssetItems,
            HardGoodItems,
            Footer, // {FOOT} ---- {/FOOT}
            DeliveredAssets,
            ReturnedAssets,
            DeliveredNotScannedAssets,
            ReturnedNotScannedAssets,
            NotScannedsByTypeSummary,
            UniqueDeliveredSummary,
            UniqueReturnedSummary,
            DeliveredAssetsByProductCode,
            ReturnedAssetsByProductCode,
            DeliveredHardGoodsByProductCode,
            DangerousGoodsDeclaration,
            OrderCharges,
            BulkDeliveries,
            BulkDeliveriesHeader,
            CashOrder,
            PricingRequired
        }
    }
}
