/*
 * Fills an HTML receipt template for a recent-payments action by overriding the hooks of
 * BaseHtmlTemplatePopulator. Repeating section tags are answered with a list built from the
 * action's SelectedPayments: all of them, cash only or check only. Single tag values are delegated
 * to a RecentPaymentsTagValueRetriever, always together with the action held since construction.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts.HtmlTemplateEngine
{
    public class RecentPaymentsHtmlTemplatePopulator : BaseHtmlTemplatePopulator
    {
        private readonly RecentPaymentsTagValueRetriever tagValueRetriever;
        private readonly RecentPaymentsAction recentPaymentsAction;

        public RecentPaymentsHtmlTemplatePopulator(
            string template,
            RecentPaymentsAction action) : base(
            template,
            new RecentPaymentsTemplateTagContextRepository())
        {
            // Resolved from the container rather than passed in; the retriever reads the session
            // and the location's logo in its own constructor.
            tagValueRetriever = IoC.Resolve<RecentPaymentsTagValueRetriever>();
            recentPaymentsAction = action;
        }

        protected override bool TryPopulateWithContext(
            Dictionary<HtmlTemplateTag, List<string>> tagMapping,
            ITemplateTag templateTag,
            string itemTemplate,
            out string populatedItemTemplateInternal)
        {
            // The out value has to be assigned before any path returns, including the false path
            // for unhandled tag types.
            populatedItemTemplateInternal = string.Empty;
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.CompletedPayments:
                    // The null-conditional chain means a null action or null SelectedPayments
                    // passes a null list here, not an empty one.
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments?.ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);
                case TemplateTagTypes.CompletedCashPayments:
                    // The filter keeps only Cash entries, so payments of cash 10, check 5 and cash
                    // 3 give a two-item list.
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash).ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);
                case TemplateTagTypes.CompletedCheckPayments:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check).ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);
            }

            // Tag types other than the three payment sections are not handled here.
            return false;
        }
        
        protected override string GetTagValue(ITemplateTag templateTag)
        {
            return tagValueRetriever.GetTagValue(templateTag, recentPaymentsAction);
        }

        protected override string GetTagValue<T>(ITemplateTag templateTag, T data)
        {
            return tagValueRetriever.GetTagValue(templateTag, recentPaymentsAction, data);
        }
    }
}
