/*
 * Fills an HTML template by finding its {{...}} tags, grouping every raw spelling under one parsed
 * tag, and replacing them with values that derived classes supply through GetTagValue and
 * TryPopulateWithContext. Populate runs a fixed order: subclass preprocessing, comment stripping,
 * repeating sections, plain tags, then arithmetic sections, after which the text is saved as
 * TemplateForSync. Device-only markers and website-only sections are then handled, signature and
 * logo tags are filled, and ~~stub~~ markers are swapped for script assets to give
 * PopulatedTemplate. The parsed tag objects carry shared state in TextToPrint, which each pass
 * sets and sometimes clears.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

using ReceiptPrinting;

public abstract class BaseHtmlTemplatePopulator
{
    #region Fields


    private readonly IEventTracker eventTracker;

    private readonly IAppAssetReader appAssetReader;

    /// <summary>
    /// Supplies EnumerableTemplateTagTypes, the tag types treated as repeating sections with an
    /// item template.
    /// </summary>
    private readonly ITemplateTagContextRepository templateTagContextRepository;

    private readonly string template;

    /// <summary>
    /// A lazy match, so each {{...}} is found on its own rather than one match running from the
    /// first {{ to the last }}.
    /// </summary>
    private const string TagRegex = "{{.*?}}";

    /// <summary>
    /// PopulateCodeStubs compares the whole match, tildes included, not the captured group.
    /// </summary>
    private const string CodeStubRegex = "~~(.*?)~~";

    private const string ItemTemplateTagName = "ItemTemplate";

    private const string ComputedTagName = "Computed";

    private const string DeviceOnlyTagName = "DeviceOnly";

    private const string WebsiteOnlyTagName = "WebsiteOnly";
    #endregion

    /// <summary>
    /// A new list is built on every read; these types stay out of TemplateForSync and are filled
    /// only for the printed result.
    /// </summary>
    private List<TemplateTagTypes> TagsToExcludeFromSync => new () { TemplateTagTypes.SignatureImage, TemplateTagTypes.Logo };

    #region Construction

    protected BaseHtmlTemplatePopulator(
        string template,
        ITemplateTagContextRepository templateTagContextRepository)
    {
        // Both services come from the container, while the repository is passed in by the derived
        // class.
        this.eventTracker = IoC.Resolve<IEventTracker>();
        this.appAssetReader = IoC.Resolve<IAppAssetReader>();
        this.template = template;
        this.templateTagContextRepository = templateTagContextRepository;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set by Populate to the text after tag replacement but before device-only markers,
    /// website-only sections and signature or logo tags are dealt with; null until Populate runs.
    /// </summary>
    public string TemplateForSync { get; private set; }

    public string PopulatedTemplate { get; private set; }
    #endregion

    #region Methods
    protected string GetOpeningTagString(string tag)
    {
        return "{{" + tag + "}}";
    }

    protected string GetClosingTagString(string tag)
    {
        return "{{/" + tag + "}}";
    }

    /// <summary>
    /// Strips every brace pair, e.g. "{{Total}}" becomes "Total".
    /// </summary>
    public static string RemoveTagCode(string tag)
    {
        return tag.Replace("{{", string.Empty).Replace("}}", string.Empty);
    }

    /// <summary>
    /// Expands one repeating section for the parent tag passed as templateTag; it can delegate to
    /// TryPopulateWithContextInternal with its item list, and returning false lets
    /// ProcessEnumerableTags drop the section.
    /// </summary>
    protected abstract bool TryPopulateWithContext(
        Dictionary<HtmlTemplateTag, List<string>> tagMapping,
        ITemplateTag templateTag,
        string itemTemplate,
        out string populatedItemTemplateInternal);

    /// <summary>
    /// Value for a tag outside any repeating section; the generic overload also receives the
    /// current context item.
    /// </summary>
    protected abstract string GetTagValue(ITemplateTag templateTag);
    protected abstract string GetTagValue<T>(ITemplateTag templateTag, T data);

    protected virtual string ProcessActionSpecificTags(string workingTemplate)
    {
        return workingTemplate;
    }

    protected virtual void SetupPopulatorSpecificDetails(Dictionary<HtmlTemplateTag, List<string>> tagMapping)
    {
    }

    /// <summary>
    /// Fills TemplateForSync and PopulatedTemplate; both are null before this runs.
    /// </summary>
    public void Populate()
    {
        string workingTemplate = template;
        workingTemplate = ProcessActionSpecificTags(workingTemplate);
        // The mapping is parsed from the template field as given, so tags that
        // ProcessActionSpecificTags adds are not in it.
        Dictionary<HtmlTemplateTag, List<string>> tagMapping = GetTagMapping(template);

        Dictionary<HtmlTemplateTag, List<string>> tagsToExcludFromSyncMapping = GetTagMappingToExcludeFromSync(tagMapping);
        // Split off before any pass runs, so signature and logo tags reach TemplateForSync
        // unreplaced.
        tagMapping = this.ExcludeTagTypes(tagMapping, this.TagsToExcludeFromSync);

        SetupPopulatorSpecificDetails(tagMapping);

        // Remove HTML Comments
        workingTemplate = workingTemplate.RemoveBetween("<!--", "-->");

        // Repeating sections go first so tag strings inside item templates are replaced per item
        // before ProcessTopLevelTags would give them one value; computed sections go last so their
        // expressions already hold substituted numbers.
        workingTemplate = ProcessEnumerableTags(tagMapping, workingTemplate);
        workingTemplate = ProcessTopLevelTags(tagMapping, workingTemplate);
        workingTemplate = ProcessComputedTags(tagMapping, workingTemplate);

        this.TemplateForSync = workingTemplate;

        // remove certain sync / image area meant to facilitate rendereding on the device.
        workingTemplate = workingTemplate.Replace(this.GetOpeningTagString(DeviceOnlyTagName), string.Empty).Replace(this.GetClosingTagString(DeviceOnlyTagName), string.Empty);

        // Hide sections meant to be displayed only by our web page
        workingTemplate = workingTemplate.RemoveBetween(this.GetOpeningTagString(WebsiteOnlyTagName), this.GetClosingTagString(WebsiteOnlyTagName));

        // now process the tags that were excluded from sync
        foreach (var tagPair in tagsToExcludFromSyncMapping)
        {
            // We do this because the signature tag gets encoded. We need to only do it for signatures.
            if (tagPair.Key.TextToPrint.DoesNotHaveValue())
            {
                // We only do this for things that haven't already been populated. For rapid discovery build, many of these get populated upstream.
                tagPair.Key.TextToPrint = this.GetTagValue(tagPair.Key);
            }

            foreach (var tagString in tagPair.Value)
            {
                workingTemplate = workingTemplate.Replace(tagString, tagPair.Key.TextToPrint);
            }
        }

        // finally set the populated template.
        PopulatedTemplate = workingTemplate;

        // Runs last, so script text inserted from assets is never scanned for tags.
        PopulatedTemplate = PopulateCodeStubs(PopulatedTemplate);
    }

    /// <summary>
    /// For each repeating tag type, each raw opening spelling locates its section up to {{/Type}},
    /// the {{ItemTemplate}} body is expanded once per context item, and the section is replaced by
    /// the expanded text or removed when nothing was produced.
    /// </summary>
    private string ProcessEnumerableTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        foreach (var tagPair in tagMapping.Where(p => this.templateTagContextRepository.EnumerableTemplateTagTypes.Contains(p.Key.TagType)))
        {
            string closingTagString = GetClosingTagString(tagPair.Key.TagType.ToString());
            // Shared by all spellings of this tag: once one expands, later spellings keep their
            // section even if their own expansion fails.
            bool replacedTags = false;
            foreach (string templateTagString in tagPair.Value)
            {
                string fullEnumerableTagSection = workingTemplate.Between(templateTagString, closingTagString);
                // this grabs the repeatable item template but leaves behind the rest of the looping tag section.
                string enumerableSectionForReplacement = workingTemplate.Between(templateTagString, closingTagString, false);
                // indicates enumerable section did not work.
                if (enumerableSectionForReplacement.DoesNotHaveValue())
                {
                    // Leaves this tag's remaining spellings unprocessed; sections already replaced
                    // stay replaced.
                    break;
                }

                string openingTagString = GetOpeningTagString(ItemTemplateTagName);
                string closingTagStringLocal = GetClosingTagString(ItemTemplateTagName);
                // this will give us back the repeatable section without the open and closing item template tags.
                string enumerableItemTemplate = enumerableSectionForReplacement.Between(openingTagString, closingTagStringLocal);

                if (enumerableItemTemplate.HasValue() && this.TryPopulateItemTemplate(tagPair.Key, enumerableItemTemplate, out var populatedItemTemplate))
                {
                    // Strips any section or item-template markers left in the expanded text so
                    // they do not reach the output.
                    populatedItemTemplate = populatedItemTemplate.Replace(templateTagString, string.Empty).Replace(closingTagString, string.Empty).Replace(openingTagString, string.Empty).Replace(closingTagStringLocal, string.Empty);

                    enumerableSectionForReplacement = enumerableSectionForReplacement.Replace(enumerableItemTemplate, populatedItemTemplate);
                    replacedTags = true;
                }

                workingTemplate = workingTemplate.Replace(fullEnumerableTagSection, replacedTags ? enumerableSectionForReplacement : string.Empty);
            }
        }

        return workingTemplate;
    }

    private Dictionary<HtmlTemplateTag, List<string>> ExcludeTagTypes(Dictionary<HtmlTemplateTag, List<string>> allTags, List<TemplateTagTypes> tagTypes)
    {
        return allTags.Where(t => !tagTypes.Contains(t.Key.TagType)).ToDictionary(i => i.Key, i => i.Value);
    }

    private Dictionary<HtmlTemplateTag, List<string>> GetTagMappingToExcludeFromSync(Dictionary<HtmlTemplateTag, List<string>> allTags)
    {
        return allTags.Where(t => this.TagsToExcludeFromSync.Contains(t.Key.TagType)).ToDictionary(i => i.Key, i => i.Value);
    }
    /// <summary>
    /// Matching ignores case through ToLower, e.g. ~~PagedJS~~ gets the paged-js asset, and any
    /// unrecognised stub becomes an empty string.
    /// </summary>
    private string PopulateCodeStubs(string workingTemplate)
    {
        // Matches come from the string as passed in, and Replace hits every copy of a stub, so a
        // repeated stub is dealt with on its first match.
        foreach (Match codeStubMatch in Regex.Matches(workingTemplate, CodeStubRegex))
        {
            string codeStub = codeStubMatch.Value.ToLower();
            string theCodeStuff = string.Empty;

            switch (codeStub)
            {
                case "~~pagedjs~~":
                    theCodeStuff = "<script language=\"javscript\" type=\"text/javascript\">";
                    theCodeStuff += this.appAssetReader.GetAssetAsString(SharedAsset.PagedJs);
                    theCodeStuff += "</script>";
                    break;
                case "~~pagedjsfix~~":
                    theCodeStuff = "<script language=\"javscript\" type=\"text/javascript\">";
                    theCodeStuff += this.appAssetReader.GetAssetAsString(SharedAsset.PagedJsFix);
                    theCodeStuff += "</script>";
                    break;
                default:

                    break;
            }
            workingTemplate = workingTemplate.Replace(codeStubMatch.Value, theCodeStuff);
        }
        return workingTemplate;
    }

    private bool TryPopulateItemTemplate(HtmlTemplateTag parentTag, string itemTemplate, out string populatedItemTemplate)
    {
        populatedItemTemplate = string.Empty;

        if (itemTemplate.DoesNotHaveValue() || !this.templateTagContextRepository.EnumerableTemplateTagTypes.Contains(parentTag.TagType))
        {
            return false;
        }

        // Computed tags are left out so arithmetic inside an item is handled later by
        // ProcessComputedTags over the whole document.
        var itemTemplateTagMapping = ExcludeTagTypes(GetTagMapping(itemTemplate), [TemplateTagTypes.Computed]);

        return this.TryPopulateWithContext(
            itemTemplateTagMapping,
            parentTag,
            itemTemplate,
            out populatedItemTemplate);
    }

    /// <summary>
    /// Renders itemTemplate once per element and concatenates the copies, e.g. three elements give
    /// three copies back to back; a null or empty list returns false with an empty result.
    /// </summary>
    protected bool TryPopulateWithContextInternal<T>(Dictionary<HtmlTemplateTag, List<string>> tagMapping, List<T> context, string itemTemplate, out string populatedItemTemplateInternal)
    {
        populatedItemTemplateInternal = string.Empty;

        if (context == null || !context.Any())
        {
            return false;
        }

        var htmlTemplateTags = tagMapping.Keys.ToList();

        foreach (T c in context)
        {
            foreach (HtmlTemplateTag tag in htmlTemplateTags)
            {
                // TextToPrint is the only channel to ReplaceTagWithValue, so it is set per element
                // and reset to null afterwards, keeping values from leaking into the next element.
                tag.TextToPrint = this.GetTagValue(tag, c);
            }

            populatedItemTemplateInternal += this.ReplaceTagWithValue(tagMapping, itemTemplate);

            foreach (HtmlTemplateTag tag in htmlTemplateTags)
            {
                // Clean up for next iteration
                tag.TextToPrint = null;
            }
        }

        return true;
    }

    private string ReplaceTagWithValue(Dictionary<HtmlTemplateTag, List<string>> tagMappings, string itemTemplate)
    {
        string workingTemplate = string.Copy(itemTemplate);

        // Computed tags are skipped so their expression markers stay in place for
        // ProcessComputedTags.
        foreach (var tagPair in tagMappings.Where(k => k.Key.TagType != TemplateTagTypes.Computed))
        {
            foreach (string tagString in tagPair.Value)
            {
                workingTemplate = workingTemplate.Replace(tagString, tagPair.Key.TextToPrint);
            }
        }

        return workingTemplate;
    }
    /// <summary>
    /// Each Computed section's text is evaluated as a decimal expression, e.g. "3 * 2.5" yields
    /// 7.5, printed "7.50" with a FormatString of "0.00" under the current culture. A section that
    /// throws is removed, and only the first failure and its expression are reported, once, after
    /// all sections.
    /// </summary>
    private string ProcessComputedTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        Exception lastMathEx = null;
        string mathToDisplay = null;
        string closingTag = GetClosingTagString(ComputedTagName);
        foreach (var tagPair in tagMapping.Where(t => t.Key.TagType == TemplateTagTypes.Computed))
        {
            // If there are multiple tags, we process one repeatedly until we can't find any more (for this particular tag)
            foreach (string tagString in tagPair.Value)
            {
                // Each pass replaces the found section, every identical copy at once, so the loop
                // ends when no section with this opening string remains.
                while (workingTemplate.Contains(tagString))
                {
                    string contents = workingTemplate.Between(tagString, closingTag);
                    if (contents.HasValue())
                    {
                        // Start by stripping the tags from it
                        string mathString = contents.Replace(tagString, string.Empty).Replace(closingTag, string.Empty).Replace(Environment.NewLine, string.Empty).Trim();
                        try
                        {
                            var interpreter = new Interpreter();
                            var result = interpreter.Eval<decimal>(mathString);

                            tagPair.Key.TextToPrint = tagPair.Key.FormatString.HasValue() ? result.ToString(tagPair.Key.FormatString, CultureInfo.CurrentCulture) : result.ToString(CultureInfo.CurrentCulture);
                            workingTemplate = workingTemplate.Replace(contents, tagPair.Key.TextToPrint);
                        }
                        catch (Exception e)
                        {
                            // Keep track of the first one to be thrown to record
                            lastMathEx ??= e;
                            mathToDisplay ??= mathString;
                            workingTemplate = workingTemplate.Replace(contents, string.Empty);
                        }
                    }
                    else
                    {
                        // Reached when contents fails HasValue; any text that is still not null or
                        // empty is removed, then scanning for this tag string stops.
                        if (!string.IsNullOrEmpty(contents))
                        {
                            workingTemplate = workingTemplate.Replace(contents, string.Empty);
                        }

                        break;
                    }
                }
            }
        }

        if (lastMathEx != null)
        {
            // One report covers all failures; later exceptions are dropped.
            this.eventTracker.TrackException(lastMathEx, new Dictionary<string, string>
                                                             {
                                                                 { "MathToProcess", mathToDisplay }
                                                             });
        }

        return workingTemplate;
    }

    /// <summary>
    /// A TextToPrint already set upstream is kept, and only empty ones ask GetTagValue; every raw
    /// spelling of a tag gets the same value.
    /// </summary>
    private string ProcessTopLevelTags(Dictionary<HtmlTemplateTag, List<string>> tagMapping, string workingTemplate)
    {
        foreach (var tagPair in tagMapping.Where(p => !this.templateTagContextRepository.EnumerableTemplateTagTypes.Contains(p.Key.TagType) && p.Key.TagType != TemplateTagTypes.Computed))
        {
            if (tagPair.Key.TextToPrint.DoesNotHaveValue())
            {
                tagPair.Key.TextToPrint = GetTagValue(tagPair.Key);
            }

            foreach (string tagString in tagPair.Value)
            {
                workingTemplate = workingTemplate.Replace(tagString, tagPair.Key.TextToPrint);
            }
        }

        return workingTemplate;
    }

    /// <summary>
    /// Groups matches by the parsed tag's ToString, so spellings that parse to the same tag share
    /// one key, holding each distinct raw string once; text that does not parse is skipped, and an
    /// empty template gives an empty map.
    /// </summary>
    private Dictionary<HtmlTemplateTag, List<string>> GetTagMapping(string workingTemplate)
    {
        if (workingTemplate.DoesNotHaveValue())
        {
            return new Dictionary<HtmlTemplateTag, List<string>>();
        }

        Dictionary<HtmlTemplateTag, List<string>> tagMapping = new Dictionary<HtmlTemplateTag, List<string>>();
        foreach (Match tagMatch in Regex.Matches(workingTemplate, TagRegex))
        {
            if (!HtmlTemplateTag.TryParse(tagMatch.Value, out HtmlTemplateTag tag))
            {
                // not a tag we can parse parse. Probably just some HTML.
                continue;
            }

            // SingleOrDefault holds because a key is added only when no key with the same ToString
            // exists.
            HtmlTemplateTag tagInDictionary = tagMapping.Keys.SingleOrDefault(key => key.ToString() == tag.ToString());
            if (tagInDictionary != null && tagMapping[tagInDictionary].All(origStr => origStr != tagMatch.Value))
            {
                // Add the tag string if it it's not already there.
                tagMapping[tagInDictionary].Add(tagMatch.Value);
                continue;
            }
            else if (tagInDictionary == null)
            {
                tagMapping.Add(tag, new List<string> { tagMatch.Value });
            }
        }

        return tagMapping;
    }
    #endregion
}
