/*
 * Fills a parsed truck manifest template in place. Header, body and footer are filled from the
 * action, then the inventory line items section is repeated over the action's print items.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
    public class TruckManifestTemplateDocumentPopulator : BaseTemplateDocumentPopulator<TruckLoadInventoryAction>
    {
        public TruckManifestTemplateDocumentPopulator(TruckManifestTagValueRetriever retriever)
            : base(retriever) { }
        
        public override void Populate(TemplateDocument document, TruckLoadInventoryAction action)
        {
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            
            // With a null or empty print item list, the line items section is left exactly as
            // parsed.
            if (action.PrintItemsForTemplate is { Count: > 0 })
                document.TruckInventoryLineItems = GetPopulatedTags(document.TruckInventoryLineItems, action, () => action.PrintItemsForTemplate!);
        }
    }
}
