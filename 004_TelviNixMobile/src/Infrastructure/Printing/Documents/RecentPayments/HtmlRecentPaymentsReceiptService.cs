/*
 * Builds the recent-payments receipt as HTML, once for on-screen display and once for sync, from
 * the HTML template held in the device configuration. Both public methods share one private path.
 * That path builds a fresh populator from the template, the action and the retriever, fills it,
 * then reads one of the populator's two outputs.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments
{
    public class HtmlRecentPaymentsReceiptService : BaseHtmlDocumentService<RecentPaymentsAction>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly RecentPaymentsTagValueRetriever retriever;

        public HtmlRecentPaymentsReceiptService(
            IDeviceConfigManager deviceConfigManager, 
            RecentPaymentsTagValueRetriever retriever)
        {
            // Keeps whatever Current returned at construction, and later calls use this object
            // rather than asking the manager again.
            deviceConfig = deviceConfigManager.Current;
            this.retriever = retriever;
        }
        
        public override string CreateHtmlDocumentForDisplay(RecentPaymentsAction action)
        {
            return ReturnPopulatedDocument(action, x => x.PopulatedTemplate);
        }
        
        public override string CreateHtmlDocumentForSync(RecentPaymentsAction action)
        {
            return ReturnPopulatedDocument(action, x => x.TemplateForSync);
        }
        
        private string ReturnPopulatedDocument(RecentPaymentsAction action, Func<RecentPaymentsHtmlTemplatePopulator, string> getDocument)
        {
            var populator = new RecentPaymentsHtmlTemplatePopulator(deviceConfig.HtmlPrintingRecentPaymentsTemplate, action, retriever);
            populator.Populate();
            return getDocument(populator);
        }
    }
}
