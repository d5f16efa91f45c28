/*
 * Produces a generic action's HTML in two forms, one for display and one for sync. Each call
 * builds a new populator from the action and the shared retriever, runs Populate, and then reads
 * the chosen output property. The two forms therefore come from separate population runs.
 */
using System;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions
{
    public class HtmlGenericActionDocumentService : BaseHtmlDocumentService<GenericAction>
    {
        private readonly GenericActionTagValueRetriever retriever;

        public HtmlGenericActionDocumentService(GenericActionTagValueRetriever retriever)
        {
            this.retriever = retriever;
        }

        public override string CreateHtmlDocumentForDisplay(GenericAction action)
        {
            return ReturnPopulatedDocument(action, x => x.PopulatedTemplate);
        }

        public override string CreateHtmlDocumentForSync(GenericAction action)
        {
            return ReturnPopulatedDocument(action, x => x.TemplateForSync);
        }

        private string ReturnPopulatedDocument(GenericAction action, Func<GenericActionsHtmlTemplatePopulator, string> getDocument)
        {
            var templateProvider = new GenericActionsHtmlTemplatePopulator(action, retriever);
            // Populate has to run before either output property is read.
            templateProvider.Populate();
            return getDocument(templateProvider);
        }
    }
}
