using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts.TemplateEngine
{
    /// <summary>
    /// Fills a parsed TemplateDocument with text for a recent-payments action. Header, body and
    /// footer tags are each cloned once and filled from the action alone. Each of the three payment
    /// sections has its whole tag list cloned once per payment in the matching list, with that
    /// payment as context. Every section list on the document is replaced by a newly built list,
    /// and a tag with fallbacks yields the first candidate that produces text.
    /// </summary>
    public class RecentPaymentsReceiptTemplatePopulator : IReceiptTemplatePopulator<RecentPaymentsAction>
    {
        private readonly RecentPaymentsTagValueRetriever tagValueRetriever;
        
        public RecentPaymentsReceiptTemplatePopulator(
            RecentPaymentsTagValueRetriever tagValueRetriever)
        {
            this.tagValueRetriever = tagValueRetriever;
        }
        
        public void PopulateTagValues(TemplateDocument document, RecentPaymentsAction action)
        {
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            // The lambda returns a sequence, not a bool, so the generic overload is chosen with it
            // as getEnumerableData. A null SelectedPayments gives an empty section.
            document.CompletedPayments = GetPopulatedTags((document.CompletedPayments), action, () => action.SelectedPayments ?? Enumerable.Empty<CompletedPayment>());
            document.CompletedCashPayments = GetPopulatedTags(document.CompletedCashPayments, action, () => action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash) ?? Enumerable.Empty<CompletedPayment>());
            document.CompletedCheckPayments = GetPopulatedTags(document.CompletedCheckPayments, action, () => action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check) ?? Enumerable.Empty<CompletedPayment>());
        }

        private TemplateTag GetPopulatedTag(TemplateTag tag, RecentPaymentsAction action)
        {
            return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(t, action));
        }
        
        private TemplateTag GetPopulatedTag<T>(TemplateTag tag, RecentPaymentsAction action, T context)
        {
            return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(t, action, context));
        }

        private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
        {
            // Candidates are tried in order and the first with non-empty text wins. For example,
            // an empty primary with a fallback giving "N/A" returns the fallback tag. If none
            // yields text, the tag passed in is returned.
            foreach (var localTag in tag.TagsIncludingFallbacks)
            {
                localTag.TextToPrint = getTextToPrint(localTag);
                if (localTag.TextToPrint.HasValue())
                {
                    return localTag;
                }
            }

            return tag;
        }
        
        private List<TemplateTag> GetPopulatedTags(List<TemplateTag> templateTags, RecentPaymentsAction action, Func<bool> canProcess = null)
        {
            var outputTemplateTags = new List<TemplateTag>();
            // An empty template list or a false canProcess gives an empty list, never null.
            if (templateTags.None() || canProcess != null && !canProcess())
            {
                return outputTemplateTags;
            }

            outputTemplateTags.AddRange(templateTags.Select(tag => tag.Clone()).Select(clone => GetPopulatedTag(clone, action)));

            return outputTemplateTags;
        }
        
        private List<TemplateTag> GetPopulatedTags<T>(List<TemplateTag> templateTags,
            RecentPaymentsAction action, Func<T> getEnumerableData, Func<bool> canProcess = null)
            where T : IEnumerable
        {
            var outputTemplateTags = new List<TemplateTag>();
            if (templateTags.None() || canProcess != null && !canProcess())
            {
                return outputTemplateTags;
            }
            
            // The data function is invoked once, and the full section template is repeated per
            // item. For example, 2 tags and 3 cash payments give 6 tags in payment order.
            foreach (var item in getEnumerableData())
            {
                // Each payment is copied to a local so the cloning lambda captures this item as
                // its context.
                var itemLocal = item;
                outputTemplateTags.AddRange(templateTags.Select(tag => tag.Clone()).Select(clone => GetPopulatedTag(clone, action, itemLocal)));
            }

            return outputTemplateTags;
        }
    }
}
