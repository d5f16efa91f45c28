/*
 * Turns a thermal receipt template string into a TemplateDocument made of tag lists plus page
 * settings. Parse creates a fresh document and reads the HEAD section. It then walks the BODY
 * section, sending each recognised block's inner tags to that block's own list and keeping the
 * opening tag in Body as a marker. After that it reads FOOT and scans the whole template for the
 * settings tags. templateTagFactory turns tag text into TemplateTag objects, its Errors list
 * gathers problems during the run, and they are reported once at the end.
 */
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateParser
{
    /// <summary>
    /// Identifies the section being filled. Header and Footer are handled outside the body walk,
    /// and every other member keys one of the document's tag lists in Parse.
    /// </summary>
    private enum CurrentSection
    {
        Header,
        Body,
        Items,
        DeliveredItems,
        ReturnedItems,
        AssetItems,
        UniqueAssetItems,
        NotScannedAssetItems,
        HardGoodItems,
        ServiceItems,
        Footer,
        DeliveredAssets,
        ReturnedAssets,
        DeliveredNotScannedAssets,
        ReturnedNotScannedAssets,
        NotScannedsByTypeSummary,
        UniqueDeliveredSummary,
        UniqueReturnedSummary,
        DeliveredAssetsByProductCode,
        DeliveredAssetsByProductCodeCompanyOwned,
        DeliveredAssetsByProductCodeCustomerOwned,
        ReturnedAssetsByProductCode,
        ReturnedAssetsByProductCodeCompanyOwned,
        ReturnedAssetsByProductCodeCustomerOwned,
        DeliveredHardGoodsByProductCode,
        DangerousGoodsDeclaration,
        OrderCharges,
        BulkDeliveries,
        BulkDeliveriesHeader,
        Payments,
        CashOrder,
        PricingRequired,
        CompletedPayments,
        CompletedCashPayments,
        CompletedCheckPayments,
        ElectronicGuideNumbers,
        LotsByCompositeProductCode,
        TruckInventoryLineItems
    }

    /// <summary>
    /// Its Errors list is shared across calls: Parse clears it first, AddTag appends to it, and
    /// ReportErrors reads it last.
    /// </summary>
    private TemplateTagFactory templateTagFactory;
    private IEventTracker eventTracker;
    /// <summary>
    /// IgnoreCase lets tags match in any letter case, and Singleline lets . cross line breaks so a
    /// section can span many lines.
    /// </summary>
    const RegexOptions ParserRegexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace;
    /// <summary>
    /// Assigned fresh at the top of each Parse. The section lists and every Set* helper write into
    /// this instance, so those helpers only make sense during a Parse call.
    /// </summary>
    private TemplateDocument document;

    public TemplateParser(TemplateTagFactory templateTagFactory, IEventTracker eventTracker)
    {
        this.templateTagFactory = templateTagFactory;
        this.eventTracker = eventTracker;
    }

    public TemplateDocument Parse(string template)
    {
        // A new document per call means a document already returned is never changed by a later
        // Parse on this parser.
        document = new TemplateDocument();
        // Clearing first keeps errors from an earlier template out of this run's report.
        templateTagFactory.Errors.Clear();
        AddTagsForSectionWithNoNesting("HEAD", template, document.Header, CurrentSection.Header);

        // The values are the document's own list instances, so adding to a list here fills the
        // document directly. Header and Footer are not in this map because they are filled
        // separately.
        var sectionTagLists = new Dictionary<CurrentSection, List<TemplateTag>>
        {
            { CurrentSection.Body, document.Body },
            { CurrentSection.Items, document.Items },
            { CurrentSection.DeliveredItems,  document.DeliveredItems },
            { CurrentSection.ReturnedItems, document.ReturnedItems },
            { CurrentSection.AssetItems, document.AssetItems },
            { CurrentSection.UniqueAssetItems, document.UniqueAssetItems },
            { CurrentSection.NotScannedAssetItems, document.NotScannedAssetItems },
            { CurrentSection.HardGoodItems, document.HardGoodItems },
            { CurrentSection.ServiceItems, document.ServiceItems },
            { CurrentSection.DeliveredAssets, document.DeliveredAssets },
            { CurrentSection.ReturnedAssets, document.ReturnedAssets },
            { CurrentSection.DeliveredNotScannedAssets, document.DeliveredNotScannedAssets },
            { CurrentSection.ReturnedNotScannedAssets, document.ReturnedNotScannedAssets },
            { CurrentSection.NotScannedsByTypeSummary, document.NotScannedsByTypeSummary },
            { CurrentSection.UniqueDeliveredSummary, document.UniqueDeliveredSummary },
            { CurrentSection.UniqueReturnedSummary, document.UniqueReturnedSummary },
            { CurrentSection.DeliveredAssetsByProductCode, document.DeliveredAssetsByProductCode },
            { CurrentSection.DeliveredAssetsByProductCodeCompanyOwned, document.DeliveredAssetsByProductCodeCompanyOwned },
            { CurrentSection.DeliveredAssetsByProductCodeCustomerOwned, document.DeliveredAssetsByProductCodeCustomerOwned },
            { CurrentSection.ReturnedAssetsByProductCode, document.ReturnedAssetsByProductCode },
            { CurrentSection.ReturnedAssetsByProductCodeCompanyOwned, document.ReturnedAssetsByProductCodeCompanyOwned },
            { CurrentSection.ReturnedAssetsByProductCodeCustomerOwned, document.ReturnedAssetsByProductCodeCustomerOwned },
            { CurrentSection.DeliveredHardGoodsByProductCode, document.DeliveredHardGoodsByProductCode },
            { CurrentSection.DangerousGoodsDeclaration, document.DangerousGoodsDeclaration },
            { CurrentSection.OrderCharges, document.OrderCharges },
            { CurrentSection.BulkDeliveries, document.BulkDeliveries },
            { CurrentSection.BulkDeliveriesHeader, document.BulkDeliveriesHeader },
            { CurrentSection.Payments, document.Payments },
            { CurrentSection.CashOrder, document.CashOrder },
            { CurrentSection.PricingRequired, document.PricingRequired },
            { CurrentSection.CompletedPayments, document.CompletedPayments },
            { CurrentSection.CompletedCashPayments, document.CompletedCashPayments },
            { CurrentSection.CompletedCheckPayments, document.CompletedCheckPayments },
            { CurrentSection.ElectronicGuideNumbers, document.ElectronicGuideNumbers },
            { CurrentSection.LotsByCompositeProductCode, document.LotsByCompositeProductCode },
            { CurrentSection.TruckInventoryLineItems, document.TruckInventoryLineItems }
        };

        AddBodyTags(template, sectionTagLists);

        // As with the header, only the first FOOT opening and closing pair is read.
        AddTagsForSectionWithNoNesting("FOOT", template, document.Footer, CurrentSection.Footer);

        // These settings are searched across the whole template text, not within a section.
        // Single-value settings take the first matching tag, while PrinterFont and
        // PrinterLineHeight take every match.
        SetLinesPerPageAndDocumentVersion(template);
        SetLineHeights(template);
        SetLinesInBody(template);
        SetFonts(template);
        SetEncoding(template);

        // Runs last so that errors recorded by every step above go out together in one report.
        ReportErrors();

        return document;
    }

    /// <summary>
    /// Handles HEAD and FOOT, whose content is a flat run of tags. The lazy .*? stops at the first
    /// closing tag, so "{HEAD}{A}{B}{/HEAD}" yields the content "{A}{B}". A section that is absent
    /// leaves its list empty.
    /// </summary>
    private void AddTagsForSectionWithNoNesting(string section, string template, List<TemplateTag> sectionTags,
        CurrentSection currentSection)
    {
        var headerRegex =
            new Regex("{{{0}}}(?<sectionContent>.*?){{/{0}}}".FormatUsing(section), ParserRegexOptions);

        var headerMatch = headerRegex.Match(template);

        if (!headerMatch.Success)
        {
            return;
        }

        AddTags(sectionTags, headerMatch.Groups["sectionContent"].Value, currentSection);
    }

    private void AddBodyTags(
        string template,
        Dictionary<CurrentSection, List<TemplateTag>> sectionTagLists)
    {
        // The opening BODY tag may carry parameters after the name, which SetLinesInBody reads
        // separately. Only the text up to the first {/BODY} is walked.
        var bodyRegex = new Regex("{BODY.*?}(?<bodyTags>.*?){/BODY}", ParserRegexOptions);
        var tagRegex = new Regex("{(?<tagName>[^}]+)}", ParserRegexOptions);

        var bodyMatch = bodyRegex.Match(template);

        if (!bodyMatch.Success)
        {
            return;
        }
        
        // Offset into the bodyTags group text at which the next tag search starts.
        var index = 0;

        var tagNameToSectionMap = new Dictionary<TemplateTagTypes, CurrentSection>
        {
            { TemplateTagTypes.Items, CurrentSection.Items },
            { TemplateTagTypes.DeliveredItems, CurrentSection.DeliveredItems },
            { TemplateTagTypes.ReturnedItems, CurrentSection.ReturnedItems },
            { TemplateTagTypes.AssetItems, CurrentSection.AssetItems },
            { TemplateTagTypes.UniqueAssetItems, CurrentSection.UniqueAssetItems },
            { TemplateTagTypes.NotScannedAssetItems, CurrentSection.NotScannedAssetItems },
            { TemplateTagTypes.HardGoodItems, CurrentSection.HardGoodItems },
            { TemplateTagTypes.ServiceItems, CurrentSection.ServiceItems },
            { TemplateTagTypes.DeliveredAssets, CurrentSection.DeliveredAssets },
            { TemplateTagTypes.ReturnedAssets, CurrentSection.ReturnedAssets },
            { TemplateTagTypes.DeliveredNotScannedAssets, CurrentSection.DeliveredNotScannedAssets },
            { TemplateTagTypes.ReturnedNotScannedAssets, CurrentSection.ReturnedNotScannedAssets },
            { TemplateTagTypes.NotScannedsByTypeSummary, CurrentSection.NotScannedsByTypeSummary },
            { TemplateTagTypes.UniqueDeliveredSummary, CurrentSection.UniqueDeliveredSummary },
            { TemplateTagTypes.UniqueReturnedSummary, CurrentSection.UniqueReturnedSummary },
            { TemplateTagTypes.DeliveredAssetsByProductCode, CurrentSection.DeliveredAssetsByProductCode },
            { TemplateTagTypes.DeliveredAssetsByProductCodeCompanyOwned, CurrentSection.DeliveredAssetsByProductCodeCompanyOwned },
            { TemplateTagTypes.DeliveredAssetsByProductCodeCustomerOwned, CurrentSection.DeliveredAssetsByProductCodeCustomerOwned },
            { TemplateTagTypes.ReturnedAssetsByProductCode, CurrentSection.ReturnedAssetsByProductCode },
            { TemplateTagTypes.ReturnedAssetsByProductCodeCompanyOwned, CurrentSection.ReturnedAssetsByProductCodeCompanyOwned },
            { TemplateTagTypes.ReturnedAssetsByProductCodeCustomerOwned, CurrentSection.ReturnedAssetsByProductCodeCustomerOwned },
            { TemplateTagTypes.DeliveredHardGoodsByProductCode, CurrentSection.DeliveredHardGoodsByProductCode },
            { TemplateTagTypes.DangerousGoodsDeclaration, CurrentSection.DangerousGoodsDeclaration },
            { TemplateTagTypes.OrderCharges, CurrentSection.OrderCharges },
            { TemplateTagTypes.BulkDeliveries, CurrentSection.BulkDeliveries },
            { TemplateTagTypes.BulkDeliveriesHeader, CurrentSection.BulkDeliveriesHeader },
            { TemplateTagTypes.Payments, CurrentSection.Payments },
            { TemplateTagTypes.CashOrder, CurrentSection.CashOrder },
            { TemplateTagTypes.PricingRequired, CurrentSection.PricingRequired },
            { TemplateTagTypes.CompletedPayments, CurrentSection.CompletedPayments },
            { TemplateTagTypes.CompletedCashPayments, CurrentSection.CompletedCashPayments },
            { TemplateTagTypes.CompletedCheckPayments, CurrentSection.CompletedCheckPayments },
            { TemplateTagTypes.ElectronicGuideNumbers, CurrentSection.ElectronicGuideNumbers },
            { TemplateTagTypes.LotsByCompositeProductCode, CurrentSection.LotsByCompositeProductCode },
            { TemplateTagTypes.TruckInventoryLineItems, CurrentSection.TruckInventoryLineItems }
        };

        // Walks the body left to right. Example: for "{Line}{Items}{Qty}{/Items}", where Line is
        // not in the map, Body gets Line and Items, and the Items list gets Qty.
        while (index < bodyMatch.Value.Length)
        {
            // Searching from index keeps tags already consumed, including whole blocks, from being
            // seen again.
            var tagNameMatch = tagRegex.Match(bodyMatch.Groups["bodyTags"].Value, index);

            if (!tagNameMatch.Success)
            {
                break;
            }

            // Moves past the opening tag before deciding whether it starts a block.
            index = tagNameMatch.Index + tagNameMatch.Length;

            // Only the text before the first '|' names the tag, so "Items|x" gives "Items"; the
            // full tag text with its parameters still goes to AddTags.
            var tagName = tagNameMatch.Groups["tagName"].Value.Split('|')[0];

            if (tagName.TryParseEnum(out TemplateTagTypes tagType) && tagNameToSectionMap.TryGetValue(tagType, out var section))
            {
                // The closing tag name is built from tagName as written, and the case-insensitive
                // options let it match in any letter case.
                var endTagRegex = new Regex("{{/{0}}}".FormatUsing(tagName), ParserRegexOptions);
                var endMatch = endTagRegex.Match(bodyMatch.Groups["bodyTags"].Value, index);

                // With no closing tag, nothing is added for this opening tag and the walk carries
                // on after it.
                if (endMatch.Success)
                {
                    // The content between the tags goes to the block's list, marked with the
                    // block's section so AddTag's Logo rule applies to it.
                    AddTags(sectionTagLists[section], bodyMatch.Groups["bodyTags"].Value.Substring(index, endMatch.Index - index), section);
                    // tagNameMatch.Value includes the braces, so AddTags rebuilds the opening tag
                    // as a single Body entry marking where the block sits.
                    AddTags(sectionTagLists[CurrentSection.Body], tagNameMatch.Value, CurrentSection.Body);
                    // Jumping past the closing tag keeps the block's inner tags from also landing
                    // in Body.
                    index = endMatch.Index + endMatch.Length;
                }
            }
            else
            {
                // Plain tags, and names that parse to a tag type with no block section, go
                // straight into Body.
                AddTags(sectionTagLists[CurrentSection.Body], tagNameMatch.Value, CurrentSection.Body);
            }
        }
    }

    /// <summary>
    /// Turns every brace tag in the content into a tag, in order. The lazy match ends each tag at
    /// its first '}'.
    /// </summary>
    private void AddTags(List<TemplateTag> sectionTags, string sectionContent, CurrentSection currentSection)
    {
        var regex = new Regex("{(?<tag>.*?)}", ParserRegexOptions);
        var matches = regex.Matches(sectionContent);

        foreach (Match match in matches)
        {
            AddTag(sectionTags, currentSection, match);
        }
    }

    private void AddTag(List<TemplateTag> sectionTags, CurrentSection currentSection, Match tagMatch)
    {
        var tagGroup = tagMatch.Groups["tag"];
        var tag = templateTagFactory.CreateTagFrom(tagGroup.Value);

        // A null from the factory adds nothing to the section.
        if (tag == null)
        {
            return;
        }

        // Logo is accepted only in Header and Footer. Anywhere else an error is recorded and the
        // tag dropped, so no body or block list ever holds a Logo.
        if (tag.TagType == TemplateTagTypes.Logo && currentSection != CurrentSection.Header && currentSection != CurrentSection.Footer)
        {
            templateTagFactory.Errors.Add("Logo is only supported in the header and footer sections.");
            return;
        }

        sectionTags.Add(tag);
    }

    /// <summary>
    /// Size becomes LinesPerPage and TextToPrint becomes DocumentVersion. With no Template tag,
    /// both keep whatever TemplateDocument starts with.
    /// </summary>
    private void SetLinesPerPageAndDocumentVersion(string template)
    {
        var templateTag = GetTagFor(template, TemplateTagTypes.Template);

        if (templateTag == null)
        {
            return;
        }

        document.LinesPerPage = templateTag.Size;
        document.DocumentVersion = templateTag.TextToPrint;
    }

    private void SetLinesInBody(string template)
    {
        // The first tag starting with Body, normally the BODY opening tag with its parameters,
        // supplies the body's line count.
        var bodyTag = GetTagFor(template, TemplateTagTypes.Body);

        if (bodyTag == null)
        {
            return;
        }

        document.LinesInBody = bodyTag.Size;
    }

    /// <summary>
    /// The single Font tag is added first with no PrinterType set, then one entry is added for each
    /// PrinterFont tag, so the general entry comes ahead of the per-printer ones.
    /// </summary>
    private void SetFonts(string template)
    {
        SetFont(template);
        SetPrinterFonts(template);
    }

    private void SetFont(string template)
    {
        var fontTag = GetTagFor(template, TemplateTagTypes.Font);

        if (fontTag == null)
        {
            return;
        }

        document.Fonts.Add(new PrinterFont
        {
            Code = fontTag.FontCode,
            Scale = fontTag.Size
        });
    }

    private void SetPrinterFonts(string template)
    {
        // Null results from the factory are filtered out before entries are built.
        var fontTags = GetMultipleTagsFor(template, TemplateTagTypes.PrinterFont).Where(t => t != null).ToArray();

        if (fontTags.None())
        {
            return;
        }

        foreach (var fontTag in fontTags)
        {
            document.Fonts.Add(new PrinterFont
            {
                PrinterType = fontTag.PrinterType,
                Code = fontTag.FontCode,
                Scale = fontTag.Size
            });
        }
    }

    /// <summary>
    /// Same order as fonts: the general Linespacing entry first, then one entry per
    /// PrinterLineHeight tag.
    /// </summary>
    private void SetLineHeights(string template)
    {
        SetLineHeight(template);
        SetPrinterLineHeights(template);
    }

    private void SetLineHeight(string template)
    {
        var lineHeightTag = GetTagFor(template, TemplateTagTypes.Linespacing);

        if (lineHeightTag == null)
        {
            return;
        }

        document.LineHeights.Add(new PrinterLineHeight
        {
            LineHeight = lineHeightTag.Size
        });
    }

    private void SetPrinterLineHeights(string template)
    {
        var lineHeightTags = GetMultipleTagsFor(template, TemplateTagTypes.PrinterLineHeight).ToArray();

        if (lineHeightTags.None())
        {
            return;
        }

        foreach (var lineHeightTag in lineHeightTags)
        {
            document.LineHeights.Add(new PrinterLineHeight
            {
                PrinterType = lineHeightTag.PrinterType,
                LineHeight = lineHeightTag.Size
            });
        }
    }

    private void SetEncoding(string template)
    {
        var codePageTag = GetTagFor(template, TemplateTagTypes.CodePage);

        if (codePageTag == null)
        {
            return;
        }

        // A CodePage value that doesn't parse as an integer leaves the document's CodePage
        // unchanged.
        if (int.TryParse(codePageTag.CodePage, out var codePage))
        {
            document.CodePage = codePage;
        }
    }

    private TemplateTag GetTagFor(string template, TemplateTagTypes tagType)
    {
        return GetTagFor<TemplateTag>(template, tagType);
    }

    /// <summary>
    /// Returns default, which is null for these class types, when no matching tag text was found.
    /// </summary>
    private T GetTagFor<T>(string template, TemplateTagTypes tagType) where T : TemplateTag, new()
    {
        var tagContent = ParseTagContentFor(template, tagType);

        return !tagContent.DoesNotHaveValue() ? templateTagFactory.CreateTagFrom<T>(tagContent) : default;
    }

    /// <summary>
    /// Takes the first match anywhere in the template. The captured text keeps the type name and
    /// any parameters but drops the braces.
    /// </summary>
    private static string ParseTagContentFor(string template, TemplateTagTypes tagType)
    {
        var match = GetRegexFor(tagType).Match(template);

        return !match.Success ? string.Empty : match.Groups["tag"].Value;
    }

    /// <summary>
    /// Tags are created lazily, only when the caller enumerates, which both callers do right away
    /// with ToArray.
    /// </summary>
    private IEnumerable<TemplateTag> GetMultipleTagsFor(string template, TemplateTagTypes tagType)
    {
        return ParseMultipleTagContentFor(template, tagType).Select(templateTagFactory.CreateTagFrom);
    }

    private static IEnumerable<string> ParseMultipleTagContentFor(string template, TemplateTagTypes tagType)
    {
        var matches = GetRegexFor(tagType).Matches(template);

        return matches.Count == 0 ? Array.Empty<string>() : matches.OfType<Match>().
            Where(m => m.Success).
            Select(m => m.Groups["tag"].Value);
    }

    /// <summary>
    /// Builds a fresh regex on each call that matches a brace tag whose text starts with the tag
    /// type's name in any case. For Font, "{Font|2}" captures "Font|2".
    /// </summary>
    private static Regex GetRegexFor(TemplateTagTypes tagType)
    {
        return new Regex("{{(?<tag>{0}.*?)}}".FormatUsing(tagType), ParserRegexOptions);
    }

    /// <summary>
    /// Sends every collected message as one tracked exception, one message per line under a fixed
    /// heading. With no errors nothing is tracked.
    /// </summary>
    private void ReportErrors()
    {
        var errors = templateTagFactory?.Errors ?? new List<string>();

        if (errors.None())
        {
            return;
        }

        var errorMessage = errors.JoinIgnoreEmpty(Environment.NewLine);

        eventTracker.TrackException(new Exception("Template Configuration Errors\r\n" + errorMessage));
    }
}
