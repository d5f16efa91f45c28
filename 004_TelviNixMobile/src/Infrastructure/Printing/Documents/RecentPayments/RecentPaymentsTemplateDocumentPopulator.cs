/*
 * Fills a parsed thermal recent-payments template in place, section by section. Header, body and
 * footer are filled once from the action. Each of the three payment sections is filled through the
 * base class with a factory for the payments it repeats over: all, cash only or check only.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments
{
    public class RecentPaymentsTemplateDocumentPopulator : BaseTemplateDocumentPopulator<RecentPaymentsAction>
    {
        public RecentPaymentsTemplateDocumentPopulator(RecentPaymentsTagValueRetriever retriever)
            : base(retriever) {}
    
        public override void Populate(TemplateDocument document, RecentPaymentsAction action)
        {
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            
            // Each factory yields an empty sequence when the action has no selected payments, so
            // those sections get zero rows.
            document.CompletedPayments = GetPopulatedTags(document.CompletedPayments, action, () => 
                action.SelectedPayments ?? Enumerable.Empty<CompletedPayment>());
            
            document.CompletedCashPayments = GetPopulatedTags(document.CompletedCashPayments, action, () => 
                action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash) ?? []);
            
            document.CompletedCheckPayments = GetPopulatedTags(document.CompletedCheckPayments, action, () => 
                action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check) ?? []);
        }
    }
}
