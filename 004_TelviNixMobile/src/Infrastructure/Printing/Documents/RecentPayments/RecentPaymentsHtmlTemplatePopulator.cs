/*
 * Fills the HTML recent-payments template and routes each repeating section to the payments it
 * should list. The base class walks the template. This type only supplies the item list for the
 * three payment section tags, which is all payments, cash only or check only. It then hands that
 * list to the base's per-item routine.
 */
using TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments
{
    public class RecentPaymentsHtmlTemplatePopulator : BaseHtmlTemplatePopulator<RecentPaymentsAction>
    {
        private readonly RecentPaymentsAction? recentPaymentsAction;
        
        public RecentPaymentsHtmlTemplatePopulator(
            string template,
            RecentPaymentsAction action,
            RecentPaymentsTagValueRetriever tagValueRetriever)
            : base(
                template, 
                new RecentPaymentsTemplateTagContextRepository(),
                tagValueRetriever,
                action)
        {
            this.recentPaymentsAction = action;
        }

        /// <summary>
        /// Returns true only for the three payment section tags. Any other tag returns false with
        /// an empty output, so the base class decides what happens to it.
        /// </summary>
        protected override bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>?> tagMapping, 
            ITemplateTag templateTag, 
            string itemTemplate, 
            out string populatedItemTemplateInternal)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // false one.
            populatedItemTemplateInternal = string.Empty;
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.CompletedPayments:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments ?? [],
                        itemTemplate,
                        out populatedItemTemplateInternal);
                case TemplateTagTypes.CompletedCashPayments:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash).ToList() ?? [],
                        itemTemplate,
                        out populatedItemTemplateInternal);
                case TemplateTagTypes.CompletedCheckPayments:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        recentPaymentsAction?.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check).ToList() ?? [],
                        itemTemplate,
                        out populatedItemTemplateInternal);
            }

            return false;
        }
    }
}
