/*
 * Fills a parsed customer audit template with text for one printable action. PopulateTagValues
 * first stores a fresh TemplateDetails that every tag lookup reads, so it must run before any
 * GetPopulatedTag call. Header, body and footer tags are filled once each. Item tags repeat for
 * every product-code group and asset-item tags for every asset, and each repetition hands its item
 * to the retriever as context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;
using FormatIdentifiers = TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine.FormatIdentifiers;
using TemplateTag = TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine.TemplateTag;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts.TemplateEngine
{
    public class CustomerAuditTemplatePopulator
    {
        private readonly ICustomerAuditTagValueRetriever tagValueRetriever;
        
        private TemplateDetails templateDetails;

        public CustomerAuditTemplatePopulator(ICustomerAuditTagValueRetriever tagValueRetriever)
        {
            this.tagValueRetriever = tagValueRetriever;
        }

        public void PopulateTagValues(TemplateDocument document, IPrintableAction action)
        {
            templateDetails = new TemplateDetails(action, new FormatIdentifiers());

            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            // Passing a data function selects the generic overload, so the item tags repeat once
            // for each group returned.
            document.Items = GetPopulatedTags(document.Items, action, () => CustomerAuditTemplateTagContextRepository.GetAssetsGroupedByProductCode(action));
            // Asset rows follow the order of their product code ids.
            document.AssetItems = GetPopulatedTags(document.AssetItems, action, () => action.Assets.OrderBy(a => a.ProductCode?.Id).ToList());
        }

        private TemplateTag GetPopulatedTag(TemplateTag tag, IPrintableAction action)
        {
            return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(templateDetails, t, action));
        }

        private TemplateTag GetPopulatedTag<T>(TemplateTag tag, IPrintableAction action, T context)
        {
            return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(templateDetails, t, action, context));
        }

        /// <summary>
        /// Tries the tag and its fallbacks in order, storing the retrieved text on each candidate.
        /// The first candidate with text replaces the tag: an empty primary whose fallback yields
        /// "X" returns the fallback. If no candidate has text, the tag itself is returned.
        /// </summary>
        private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
        {
            foreach (var tagCandidate in tag.TagsIncludingFallbacks)
            {
                tagCandidate.TextToPrint = getTextToPrint(tagCandidate);

                if (tagCandidate.TextToPrint.HasValue())
                {
                    return tagCandidate;
                }
            }

            return tag;
        }

        private List<TemplateTag> GetPopulatedTags(List<TemplateTag> templateTags, IPrintableAction action, Func<bool> canProcess = null)
        {
            var results = new List<TemplateTag>();

            // An empty template list, or a canProcess check that returns false, produces an empty
            // list.
            if (templateTags.None() || (canProcess != null && !canProcess()))
            {
                return results;
            }

            results.AddRange(templateTags.Select(tag => tag.Clone()).Select(clone => GetPopulatedTag(clone, action)));

            return results;
        }

        private List<TemplateTag> GetPopulatedTags<T>(List<TemplateTag> templateTags, IPrintableAction action, Func<T> getEnumerableData, Func<bool> canProcess = null) where T : IEnumerable
        {
            var results = new List<TemplateTag>();

            if (templateTags.None() || (canProcess != null && !canProcess()))
            {
                return results;
            }

            // Output is grouped by item. Two tags over three items give six tags: both tags for
            // the first item, then both for the second, and so on. No items gives an empty list.
            foreach (var item in getEnumerableData())
            {
                results.AddRange(templateTags.Select(tag => tag.Clone()).Select(clone => GetPopulatedTag(clone, action, item)));
            }

            return results;
        }
    }
}
