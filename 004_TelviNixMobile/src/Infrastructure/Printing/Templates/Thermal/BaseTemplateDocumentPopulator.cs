using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Base for populators that fill a template document's tags from a completed action; subclasses
/// decide which tags are populated and how.
/// </summary>
public abstract class BaseTemplateDocumentPopulator<TAction> where TAction : IActionSupportsThermalPrinting
{
    private readonly ITagValueRetriever<TAction> tagValueRetriever;
    
    protected BaseTemplateDocumentPopulator(ITagValueRetriever<TAction> tagValueRetriever)
    {
        this.tagValueRetriever = tagValueRetriever;
    }

    public abstract void Populate(TemplateDocument document, TAction action);

    /// <summary>
    /// Populates the individual <see cref="TemplateTag"/> instance.
    /// </summary>
    /// <param name="tag">The root tag instance from a document.</param>
    /// <param name="action">The instance of the <see cref="TAction"/> used for populating the tag's <see cref="TemplateTag.TextToPrint"/>.</param>
    /// <returns>The most-suitable <see cref="TemplateTag"/> reference, so that you can re-assign the <see cref="TemplateDocument.TemplateTags"/> with it.</returns>
    public TemplateTag GetPopulatedTag(TemplateTag tag, TAction action) =>
        GetPopulatedTag(tag, textToPrint => tagValueRetriever.GetTagValue(textToPrint, action));

    /// <summary>
    /// Populates the individual <see cref="TemplateTag"/> instance.
    /// </summary>
    /// <param name="tag">The root tag instance from a document.</param>
    /// <param name="action">The instance of the <see cref="TAction"/> used for populating the tag's <see cref="TemplateTag.TextToPrint"/>.</param>
    /// <param name="context">Inline context passed as parameter.</param>
    /// <returns>The most-suitable <see cref="TemplateTag"/> reference, so that you can re-assign the <see cref="TemplateDocument.TemplateTags"/> with it.</returns>
    public TemplateTag GetPopulatedTag<T>(TemplateTag tag, TAction action, T context) =>
        GetPopulatedTag(tag, textToPrint => tagValueRetriever.GetTagValue(textToPrint, action, context));

    /// <summary>
    /// Tries the tag and its fallbacks in queue order and stops at the first one whose text has a
    /// value. If none has text, the original tag is returned, still carrying whatever text its own
    /// attempt produced.
    /// </summary>
    public TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
    {
        var mostSuitableFallbackTag = tag;
        var foundSuitableFallbackTag = false;
        // Every candidate tried gets its TextToPrint overwritten, so callers pass clones when the
        // template must stay reusable.
        var remainingFallbacksToPopulate = new Queue<TemplateTag>(tag.TagsIncludingFallbacks);
        
        while (!foundSuitableFallbackTag && remainingFallbacksToPopulate.TryDequeue(out var currentTag))
        {
            currentTag.TextToPrint = getTextToPrint(currentTag);

            if (currentTag.TextToPrint.HasValue())
            {
                mostSuitableFallbackTag = currentTag;
                foundSuitableFallbackTag = true;
            }
        }

        return mostSuitableFallbackTag;
    }

    /// <summary>
    /// Returns an empty list when there are no tags or when canProcess reports false; a null
    /// canProcess counts as allowed.
    /// </summary>
    public List<TemplateTag> GetPopulatedTags(List<TemplateTag> templateTags, TAction action, Func<bool>? canProcess = null)
    {
        var tags = new List<TemplateTag>();

        if (templateTags.None() || canProcess?.Invoke() == false)
            return tags;
        
        tags.AddRange(templateTags
            .Select(tag => tag.Clone()) // don't populate the underlying instance
            .Select(clone => GetPopulatedTag(clone, action)));
        
        return tags;
    }
    
    /// <summary>
    /// Repeats the non-header tags once per data item, so three items with two item tags yield six
    /// tags after the headers.
    /// </summary>
    public List<TemplateTag> GetPopulatedTags<T>(List<TemplateTag> templateTags, TAction action, Func<IEnumerable<T>> getEnumerableData, Func<bool>? canProcess = null)
    {
        var tags = new List<TemplateTag>();

        // fetch the data so we know how many times we're going to repeat
        var data = getEnumerableData()?.ToArray() ?? Array.Empty<T>();
        
        // Empty data suppresses the whole section, headers included, so no header prints without
        // items beneath it.
        if (templateTags.None() || data.None() || canProcess?.Invoke() == false)
            return tags;

        // Header tags are populated once without item context; every other tag gets the current
        // item as context.
        var (headerTags, otherTags) = templateTags.Partition(tag => tag.TagType is TemplateTagTypes.SectionHeader or TemplateTagTypes.SectionHeaderCr);
        
        // first, populate the templateTags like {SECTIONHEADER}, {SECTIONHEADERCR}
        tags.AddRange(
            headerTags
                .Select(t => t.Clone()) // don't populate the underlying instance
                .Select(t => GetPopulatedTag(t, action)));

        // now cycle through each entry for the provided data and populate tags like {TITLE}, {LINEUP}
        foreach (var itemLocal in data)
        {
            tags.AddRange(
                otherTags
                    .Select(tag => tag.Clone()) // don't populate the underlying instance
                    .Select(clone => GetPopulatedTag<T>(clone, action, itemLocal)));
        }

        return tags;
    }
}
