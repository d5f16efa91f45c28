/*
 * Builds delivery-receipt HTML for a DeliveryAction in two forms, one for display and one for
 * sync, from a template that each subclass supplies. Both public methods take the same path. A new
 * populator is made from the template, the action, the device config captured at construction and
 * a resolved tag-value retriever. Populate then runs, and a selector reads the wanted output from
 * the populator.
 */
using System;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public abstract class BaseDeliveryHtmlDocumentService : BaseHtmlDocumentService<DeliveryAction>
    {
        /// <summary>
        /// Read each time a document is built, so a subclass may return a different template per
        /// call.
        /// </summary>
        protected abstract string DocumentTemplate { get; }
        private readonly DeviceConfig deviceConfig;

        protected BaseDeliveryHtmlDocumentService(
            IDeviceConfigManager deviceConfigManager) : base()
        {
            // The manager's Current config is read once here and reused for every document this
            // instance builds.
            this.deviceConfig = deviceConfigManager.Current;
        }

        public override string CreateHtmlDocumentForDisplay(DeliveryAction action)
        {
            return ReturnPopulatedDocument(action, x => x.PopulatedTemplate);
        }

        public override string CreateHtmlDocumentForSync(DeliveryAction action)
        {
            return ReturnPopulatedDocument(action, (x) => x.TemplateForSync);
        }

        private string ReturnPopulatedDocument(DeliveryAction action, Func<DeliveryActionHtmlTemplatePopulator, string> getDocument)
        {
            // A retriever is resolved from the container on every call rather than held in a
            // field.
            var tagValueRetriever = IoC.Resolve<HtmlDeliveryReceiptTagValueRetriever>();

            var documentPopulator = new DeliveryActionHtmlTemplatePopulator(
                DocumentTemplate,
                action,
                deviceConfig,
                tagValueRetriever);

            documentPopulator.Populate();

            // The selector decides which output is returned: PopulatedTemplate for display or
            // TemplateForSync for sync.
            return getDocument(documentPopulator);
        }
    }
}
