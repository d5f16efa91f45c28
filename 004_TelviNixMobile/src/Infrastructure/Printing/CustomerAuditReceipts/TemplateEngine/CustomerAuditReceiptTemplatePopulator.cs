/*
 * Fills a parsed customer audit template with text for one action. PopulateTagValues first stores
 * TemplateDetails in a field that every later CustomerAuditTagValueRetriever call receives, then
 * replaces each document section with populated copies of its tags. Header, body and footer tags
 * are filled once, while item sections repeat their tags for each element of a data list and pass
 * that element as context. For each tag, the first fallback that yields text is kept.
 */
using System.Collections;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts.TemplateEngine;

public class CustomerAuditReceiptTemplatePopulator : IReceiptTemplatePopulator<CustomerAuditAction>
{
    private readonly CustomerAuditTagValueRetriever tagValueRetriever;
    /// <summary>
    /// Set on each PopulateTagValues call; a later call on the same instance overwrites it.
    /// </summary>
    private TemplateDetails templateDetails;

    public CustomerAuditReceiptTemplatePopulator(
        CustomerAuditTagValueRetriever tagValueRetriever)
    {
        this.tagValueRetriever = tagValueRetriever;
    }

    public void PopulateTagValues(TemplateDocument document, CustomerAuditAction action)
    {
        // Must run before the sections below, because every GetTagValue call reads this field.
        templateDetails = TemplateDetails.For(action, new StandardAssetFormatter(), false);
        
        document.Header = GetPopulatedTags(document.Header, action);
        document.Body = GetPopulatedTags(document.Body, action);
        document.Footer = GetPopulatedTags(document.Footer, action);

        // These lambdas return lists, so the generic overload is chosen and the tags repeat once
        // per product code or asset.
        document.Items = GetPopulatedTags(document.Items, action,
            () => CustomerAuditTemplateTagContextRepository.GetAllAssetQuantities(action));

        document.NotScannedAssetItems = GetPopulatedTags(document.NotScannedAssetItems, action,
            () => CustomerAuditTemplateTagContextRepository.GetNotScannedAssetQuantities(action));
        
        // Assets with no product code sort first, because OrderBy places null keys before any
        // other key.
        document.UniqueAssetItems = GetPopulatedTags(document.UniqueAssetItems, action,
            () => action.Assets.OrderBy(a => a.ProductCode?.Id).ToList());
        
        document.AssetItems = GetPopulatedTags(document.AssetItems, action,
            () => action.Assets.OrderBy(a => a.ProductCode?.Id).ToList());
    }

    private TemplateTag GetPopulatedTag(TemplateTag tag, CustomerAuditAction action)
    {
        return GetPopulatedTag(tag,
            t => tagValueRetriever.GetTagValue(templateDetails, t, action)
                );
    }

    private TemplateTag GetPopulatedTag<T>(TemplateTag tag, CustomerAuditAction action, T context)
    {
        return GetPopulatedTag(tag,
            t => tagValueRetriever.GetTagValue(templateDetails, t, action, context));
    }

    private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
    {
        // Tries each entry of TagsIncludingFallbacks in order and writes TextToPrint on each one;
        // the first entry that yields text replaces the tag.
        foreach (var includedTag in tag.TagsIncludingFallbacks)
        {
            includedTag.TextToPrint = getTextToPrint.Invoke(includedTag);
            
            if (includedTag.TextToPrint.HasValue())
            {
                return includedTag;
            }
        }

        // No entry yielded text, so the tag itself is returned.
        return tag;
    }

    private List<TemplateTag> GetPopulatedTags(
        List<TemplateTag> templateTags,
        CustomerAuditAction action,
        Func<bool>? canProcess = null)
    {
        var populatedTags = new List<TemplateTag>();
        
        // An empty template list, or a canProcess that returns false, gives an empty section.
        if (templateTags.None() || (canProcess != null && !canProcess.Invoke()))
        {
            return populatedTags;
        }

        populatedTags.AddRange(templateTags
            .Select(tag => tag.Clone())
            .Select(clone => GetPopulatedTag(clone, action)));

        return populatedTags;
    }
    
    // This is intended to create the tags used for each non-action item
    private List<TemplateTag> GetPopulatedTags<T>(
        List<TemplateTag> templateTags,
        CustomerAuditAction action,
        Func<T> getEnumerableData,
        Func<bool>? canProcess = null) where T : IEnumerable
    {
        var populatedTags = new List<TemplateTag>();
        
        if (templateTags.None() || (canProcess != null && !canProcess.Invoke()))
        {
            return populatedTags;
        }

        var data = getEnumerableData.Invoke();

        // Each item gets fresh clones because TextToPrint is written on each tag; for example, two
        // tags and three items give six tags in item order.
        foreach (var item in data)
        {
            populatedTags.AddRange(templateTags
                .Select(tag => tag.Clone())
                .Select(clone => GetPopulatedTag(clone, action, item)));
        }

        return populatedTags;
    }
}
