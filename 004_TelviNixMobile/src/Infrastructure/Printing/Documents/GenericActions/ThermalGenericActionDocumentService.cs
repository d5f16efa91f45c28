/*
 * Supplies thermal documents for a generic action: the base service receives the tag populator,
 * and this class builds the empty template document from the action's print template through the
 * standard factory.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions
{
    public class ThermalGenericActionDocumentService : BaseThermalDocumentService<GenericAction>
    {
        private readonly StandardTemplateDocumentFactory templateDocumentFactory;

        public ThermalGenericActionDocumentService(StandardTemplateDocumentFactory templateDocumentFactory,
            GenericActionTemplateDocumentPopulator templatePopulator)
            : base(templatePopulator)
        {
            this.templateDocumentFactory = templateDocumentFactory;
        }

        protected override TemplateDocument CreateTemplateDocument(GenericAction action) 
            => templateDocumentFactory.CreateTemplateDocument(action.PrintTemplate);
    }
}
