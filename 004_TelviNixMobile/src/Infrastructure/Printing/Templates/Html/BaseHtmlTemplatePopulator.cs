/*
 * Fills an HTML print template for one action and produces a display version and a sync version.
 * Populate scans the template for {{...}} tags and groups the raw strings under parsed tags. It
 * then expands enumerable blocks by repeating their item template once per context item,
 * substitutes top-level values, and evaluates Computed expressions after those values are in
 * place. That stage is kept as TemplateForSync. The display output also unwraps DeviceOnly
 * sections, drops WebsiteOnly ones, fills signature and logo tags and injects script assets for
 * ~~stub~~ markers. Values come from the injected ITagValueRetriever, and derived classes supply
 * per-item context through TryPopulateWithContext.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using DynamicExpresso;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public abstract class BaseHtmlTemplatePopulator<TAction> where TAction : IActionSupportsThermalPrinting
{
    #region Constants

    /// <summary>
    /// Non-greedy, so adjacent tags such as {{A}}{{B}} match as two separate tags rather than one
    /// span.
    /// </summary>
    private const string TagRegex = "{{.*?}}";
    /// <summary>
    /// Marks placeholders between double tildes that PopulateCodeStubs swaps for inline script
    /// assets.
    /// </summary>
    private const string CodeStubRegex = "~~(.*?)~~";

    private const string ItemTemplateTagName = "ItemTemplate";
    private const string ComputedTagName = "Computed";
    private const string DeviceOnlyTagName = "DeviceOnly";
    private const string WebsiteOnlyTagName = "WebsiteOnly";

    #endregion Constants

    #region Fields

    private readonly IEventTracker eventTracker;
    private readonly IAppAssetReader appAssetReader;

    private readonly ITemplateTagContextRepository templateTagContextRepository;
    private readonly ITagValueRetriever<TAction> tagValueRetriever;
    private readonly TAction action;
    private readonly string template;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Signature and logo values are left out of TemplateForSync and only filled in the display
    /// output; a new list is built on each access.
    /// </summary>
    private List<TemplateTagTypes> TagsToExcludeFromSync => new List<TemplateTagTypes> { TemplateTagTypes.SignatureImage, TemplateTagTypes.Logo };
    public string TemplateForSync { get; private set; }
    public string PopulatedTemplate { get; private set; }

    #endregion Properties

    #region Constructors

    protected BaseHtmlTemplatePopulator(string template, ITemplateTagContextRepository templateTagContextRepository, ITagValueRetriever<TAction> tagValueRetriever, TAction action)
    {
        this.eventTracker = IoC.Resolve<IEventTracker>();
        this.appAssetReader = IoC.Resolve<IAppAssetReader>();

        this.template = template;
        this.templateTagContextRepository = templateTagContextRepository;
        this.tagValueRetriever = tagValueRetriever;
        this.action = action;
    }

    #endregion Constructors

    #region Methods

    protected string GetOpeningTagString(string tag) => "{{" + tag + "}}";

    protected string GetClosingTagString(string tag) => "{{/" + tag + "}}";

    /// <summary>
    /// Hook for derived classes to rewrite the template before the generic passes; the default
    /// returns it unchanged.
    /// </summary>
    protected virtual string ProcessActionSpecificTags(string workingTemplate)
    {
        return workingTemplate;
    }

    public void Populate()
    {
        string workingTemplate = template;
        workingTemplate = ProcessActionSpecificTags(workingTemplate);
        // Tags are scanned from the template field as passed in, not from the hook's output.
        Dictionary<HtmlTemplateTag, List<string>> tagMapping = GetTagMapping(template);
        Dictionary<HtmlTemplateTag, List<string>> tagsToExcludeFromSyncMapping = GetTagMappingToExcludeFromSync(tagMapping);

        tagMapping = ExcludeTagTypes(tagMapping, TagsToExcludeFromSync);
        // HTML comments are stripped after mapping, so tags found only inside comments stay in the
        // mapping but their Replace calls find nothing.
        workingTemplate = workingTemplate.RemoveBetween("<!--", "-->");

        // Enumerable blocks must go first: their item templates hold tags that ProcessTopLevelTags
        // would otherwise fill with the action-level value instead of per-item values.
        workingTemplate = ProcessEnumerableTags(tagMapping, workingTemplate);
        workingTemplate = ProcessTopLevelTags(tagMapping, workingTemplate);
        // Computed runs last so tag values inside an expression are already replaced by numbers
        // when it is evaluated.
        workingTemplate = ProcessComputedTags(tagMapping, workingTemplate);
        // Captured before DeviceOnly/WebsiteOnly handling and before signature, logo and code stub
        // replacement, so the sync copy still carries those markers and raw tags.
        TemplateForSync = workingTemplate;

        // DeviceOnly markers are removed but their content is kept, whereas WebsiteOnly content is
        // removed from the display output.
        workingTemplate = workingTemplate.Replace(GetOpeningTagString(DeviceOnlyTagName), string.Empty).Replace(GetClosingTagString(DeviceOnlyTagName), string.Empty);
        workingTemplate = workingTemplate.RemoveBetween(GetOpeningTagString(WebsiteOnlyTagName), GetClosingTagString(WebsiteOnlyTagName));

        // Replace the tags excluded from sync in the display output only
        foreach (KeyValuePair<HtmlTemplateTag, List<string>> kvp in tagsToExcludeFromSyncMapping)
        {
            if (kvp.Key.TextToPrint.DoesNotHaveValue())
            {
                kvp.Key.TextToPrint = tagValueRetriever.GetTagValue(kvp.Key, action);
            }

            foreach (string t in kvp.Value)
            {
                workingTemplate = workingTemplate.Replace(t, kvp.Key.TextToPrint);
            }
        }

        PopulatedTemplate = workingTemplate;

        PopulatedTemplate = PopulateCodeStubs(PopulatedTemplate);
    }

    /// <summary>
    /// For each raw spelling of an enumerable tag, takes the block up to its closing tag and the
    /// ItemTemplate section inside it. It replaces that section with one copy per context item,
    /// with markers stripped, and swaps the whole block for the result. When nothing is produced,
    /// because there is no item template or the context is empty, the whole block is replaced with
    /// an empty string, so empty lists print nothing.
    /// </summary>
    private string ProcessEnumerableTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        // Process the context-enumerable tags
        foreach (KeyValuePair<HtmlTemplateTag, List<string>> kvp in tagMapping.Where(p => templateTagContextRepository.EnumerableTemplateTagTypes.Contains(p.Key.TagType)))
        {
            string closingTag = GetClosingTagString(kvp.Key.TagType.ToString());
            bool wasProcessed = false;
            foreach (string t in kvp.Value)
            {
                string containedItemTemplateWithTags = workingTemplate.Between(t, closingTag);
                string containedItemTemplateNoTags = workingTemplate.Between(t, closingTag, inclusive: false);
                // No content between this opening spelling and the closing tag ends work on the
                // remaining spellings of this tag.
                if (containedItemTemplateNoTags.DoesNotHaveValue())
                {
                    break;
                }

                string openingItemTemplateTag = GetOpeningTagString(ItemTemplateTagName);
                string closingItemTemplateTag = GetClosingTagString(ItemTemplateTagName);
                string itemTemplate = containedItemTemplateNoTags.Between(openingItemTemplateTag, closingItemTemplateTag);
                string populatedContainedItemTemplate;
                if (itemTemplate.HasValue() && TryPopulateItemTemplate(kvp.Key, itemTemplate, out populatedContainedItemTemplate))
                {
                    // Item copies can still contain the block and ItemTemplate markers, so all
                    // four are stripped from the combined output.
                    populatedContainedItemTemplate = populatedContainedItemTemplate
                                                     .Replace(t, string.Empty)
                                                     .Replace(closingTag, string.Empty)
                                                     .Replace(openingItemTemplateTag, string.Empty)
                                                     .Replace(closingItemTemplateTag, string.Empty);

                    containedItemTemplateNoTags = containedItemTemplateNoTags.Replace(itemTemplate, populatedContainedItemTemplate);
                    wasProcessed = true;
                }

                workingTemplate = workingTemplate.Replace(containedItemTemplateWithTags, wasProcessed ? containedItemTemplateNoTags : string.Empty);
            }
        }

        return workingTemplate;
    }

    /// <summary>
    /// Returns a new dictionary without the listed tag types; the key objects and lists are the
    /// same instances as in allTags.
    /// </summary>
    private Dictionary<HtmlTemplateTag, List<string>> ExcludeTagTypes(Dictionary<HtmlTemplateTag, List<string>> allTags, List<TemplateTagTypes> tagTypes)
    {
        Dictionary<HtmlTemplateTag, List<string>> tagsWithExcludedTagTypes = allTags.Where(t => !tagTypes.Contains(t.Key.TagType)).ToDictionary(i => i.Key, i => i.Value);
        return tagsWithExcludedTagTypes;
    }

    /// <summary>
    /// Complement of ExcludeTagTypes for the sync-excluded types, so Populate can fill signature
    /// and logo tags later for display only.
    /// </summary>
    private Dictionary<HtmlTemplateTag, List<string>> GetTagMappingToExcludeFromSync(Dictionary<HtmlTemplateTag, List<string>> allTags)
    {
        Dictionary<HtmlTemplateTag, List<string>> tagsWithExcludedTagTypes = allTags.Where(t => TagsToExcludeFromSync.Contains(t.Key.TagType)).ToDictionary(i => i.Key, i => i.Value);
        return tagsWithExcludedTagTypes;
    }

    /// <summary>
    /// Stub names are matched case-insensitively by lowercasing, so ~~PagedJs~~ and ~~pagedjs~~
    /// both get the PagedJs script. Unknown stubs are replaced with an empty string. Replace
    /// removes every copy of a stub at once, so later matches of the same stub find nothing left to
    /// replace.
    /// </summary>
    private string PopulateCodeStubs(string workingTemplate)
    {
        foreach (Match match in Regex.Matches(workingTemplate, CodeStubRegex))
        {
            string tagMatch = match.Value.ToLower();
            string replacementValue = string.Empty;
            switch (tagMatch)
            {
                case "~~pagedjs~~":
                    replacementValue = "<script language=\"javscript\" type=\"text/javascript\">";
                    replacementValue += appAssetReader.GetAssetAsString(SharedAsset.PagedJs);
                    replacementValue += "</script>";
                    break;
                case "~~pagedjsfix~~":
                    replacementValue = "<script language=\"javscript\" type=\"text/javascript\">";
                    replacementValue += appAssetReader.GetAssetAsString(SharedAsset.PagedJsFix);
                    replacementValue += "</script>";
                    break;
                default:
                    break;
            }

            workingTemplate = workingTemplate.Replace(match.Value, replacementValue);
        }

        return workingTemplate;
    }

    /// <summary>
    /// Returns false when the item template is empty or the parent is not enumerable. Computed tags
    /// are left out of the item mapping so their blocks stay in each copy and are evaluated later
    /// by ProcessComputedTags, after per-item values are in.
    /// </summary>
    private bool TryPopulateItemTemplate(HtmlTemplateTag parentTag, string itemTemplate, out string populatedItemTemplate)
    {
        populatedItemTemplate = String.Empty;

        if (itemTemplate.DoesNotHaveValue() || !templateTagContextRepository.EnumerableTemplateTagTypes.Contains(parentTag.TagType))
        {
            return false;
        }

        Dictionary<HtmlTemplateTag, List<string>> tagMapping = GetTagMapping(itemTemplate);
        tagMapping = ExcludeTagTypes(tagMapping, new List<TemplateTagTypes> { TemplateTagTypes.Computed });

        bool wasProcessed = TryPopulateWithContext(tagMapping, parentTag, itemTemplate, out populatedItemTemplate);

        return wasProcessed;
    }

    /// <summary>
    /// Implemented by derived classes and called from TryPopulateItemTemplate with the item
    /// template's tag mapping and the enumerable parent tag.
    /// </summary>
    protected abstract bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>> tagMapping, ITemplateTag templateTag, string itemTemplate, out string populatedItemTemplateInternal);

    /// <summary>
    /// Null or empty context returns false, which makes ProcessEnumerableTags drop the whole block.
    /// Otherwise, for each item, every tag's TextToPrint is set from that item, one filled copy of
    /// the item template is appended, and TextToPrint is reset to null. With three items the result
    /// is three concatenated copies.
    /// </summary>
    protected bool TryPopulateWithContextInternal<T>(Dictionary<HtmlTemplateTag, List<string>> tagMapping, List<T> context, string itemTemplate, out string populatedItemTemplateInternal)
    {
        populatedItemTemplateInternal = String.Empty;
        if (context == null || !context.Any())
        {
            return false;
        }

        List<HtmlTemplateTag> contextTagType = tagMapping.Keys.ToList();
        foreach (T t in context)
        {
            foreach (HtmlTemplateTag contextTag in contextTagType)
            {
                contextTag.TextToPrint = tagValueRetriever.GetTagValue(contextTag, action, t);
            }

            populatedItemTemplateInternal += ReplaceTagWithValue(tagMapping, itemTemplate);

            foreach (HtmlTemplateTag contextTag in contextTagType)
            {
                // Reset so a value from this item cannot carry into a later use of the same tag
                // objects.
                contextTag.TextToPrint = null;
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces every raw spelling of each non-Computed tag in a copy of the item template with the
    /// tag's current TextToPrint.
    /// </summary>
    private string ReplaceTagWithValue(Dictionary<HtmlTemplateTag, List<string>> tagMappings, string itemTemplate)
    {
        string populatedItemTemplate = string.Copy(itemTemplate);

        foreach (KeyValuePair<HtmlTemplateTag, List<string>> kvp in tagMappings.Where(k => k.Key.TagType != TemplateTagTypes.Computed))
        {
            foreach (string originalString in kvp.Value)
            {
                populatedItemTemplate = populatedItemTemplate.Replace(originalString, kvp.Key.TextToPrint);
            }
        }

        return populatedItemTemplate;
    }

    /// <summary>
    /// Each Computed block, from its opening spelling to the closing tag, is evaluated as a decimal
    /// expression by DynamicExpresso after newlines are removed and the text is trimmed. The block
    /// is then replaced by the result, formatted with the tag's FormatString if set, else in the
    /// current culture. For example, with FormatString F2, a block holding 2 * 3.5 becomes 7.00.
    /// </summary>
    private string ProcessComputedTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        Exception firstException = null;
        string mathToProcess = null;
        string closingMathTag = GetClosingTagString(ComputedTagName);
        foreach (KeyValuePair<HtmlTemplateTag, List<string>> kvp in tagMapping.Where(t => t.Key.TagType == TemplateTagTypes.Computed))
        {
            foreach (string t in kvp.Value)
            {
                // Replace swaps every identical block at once; the loop repeats for blocks whose
                // content differs.
                while (workingTemplate.Contains(t))
                {
                    string containedStringWithTags = workingTemplate.Between(t, closingMathTag);
                    if (containedStringWithTags.HasValue())
                    {
                        string containedStringNoTags = containedStringWithTags.Replace(t, string.Empty).Replace(closingMathTag, string.Empty).Replace(Environment.NewLine, string.Empty).Trim();
                        try
                        {
                            decimal text = new Interpreter().Eval<decimal>(containedStringNoTags);
                            kvp.Key.TextToPrint = kvp.Key.FormatString.HasValue() ? text.ToString(kvp.Key.FormatString, CultureInfo.CurrentCulture) : text.ToString(CultureInfo.CurrentCulture);
                            workingTemplate = workingTemplate.Replace(containedStringWithTags, kvp.Key.TextToPrint);
                        }
                        catch (Exception e)
                        {
                            if (firstException == null)
                            {
                                firstException = e;
                                mathToProcess = containedStringNoTags;
                            }

                            workingTemplate = workingTemplate.Replace(containedStringWithTags, string.Empty);
                        }
                    }
                    else
                    {
                        // If no block is found after the opening tag, the tag stays in the
                        // template and the while condition would stay true, so the loop breaks
                        // here.
                        if (!string.IsNullOrEmpty(containedStringWithTags))
                        {
                            workingTemplate = workingTemplate.Replace(containedStringWithTags, string.Empty);
                        }

                        break;
                    }
                }
            }
        }

        if (firstException != null)
        {
            eventTracker.TrackException(firstException, new Dictionary<string, String> { { "MathToProcess", mathToProcess } });
        }

        return workingTemplate;
    }

    /// <summary>
    /// Fills each non-enumerable, non-Computed tag, asking the retriever only when TextToPrint is
    /// still empty, so a value already set on the tag is kept.
    /// </summary>
    private string ProcessTopLevelTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        foreach (KeyValuePair<HtmlTemplateTag, List<string>> kvp in tagMapping.Where(p => !templateTagContextRepository.EnumerableTemplateTagTypes.Contains(p.Key.TagType) && p.Key.TagType != TemplateTagTypes.Computed))
        {
            if (kvp.Key.TextToPrint.DoesNotHaveValue())
            {
                kvp.Key.TextToPrint = tagValueRetriever.GetTagValue(kvp.Key, action);
            }

            foreach (string t in kvp.Value)
            {
                workingTemplate = workingTemplate.Replace(t, kvp.Key.TextToPrint);
            }
        }

        return workingTemplate;
    }

    /// <summary>
    /// Keys are deduplicated by ToString, so different raw strings that parse to equal tags share
    /// one key and are listed under it once each. Matches that do not parse are ignored. An empty
    /// template gives an empty mapping.
    /// </summary>
    private Dictionary<HtmlTemplateTag, List<string>> GetTagMapping(string workingTemplate)
    {
        if (workingTemplate.DoesNotHaveValue())
        {
            return new Dictionary<HtmlTemplateTag, List<string>>();
        }

        var tagMapping = new Dictionary<HtmlTemplateTag, List<string>>();
        foreach (Match tagMatch in Regex.Matches(workingTemplate, TagRegex))
        {
            if (HtmlTemplateTag.TryParse(tagMatch.Value, out var tag))
            {
                // SingleOrDefault cannot find two matches because a key is only added when no key
                // with the same ToString exists.
                HtmlTemplateTag withType = tagMapping.Keys.SingleOrDefault(key => key.ToString() == tag.ToString());
                if (withType != null && tagMapping[withType].All(origStr => origStr != tagMatch.Value))
                {
                    tagMapping[withType].Add(tagMatch.Value);
                }
                else if (withType == null)
                {
                    tagMapping.Add(tag, new List<string> { tagMatch.Value });
                }
            }
        }

        return tagMapping;
    }
    #endregion Methods
}
