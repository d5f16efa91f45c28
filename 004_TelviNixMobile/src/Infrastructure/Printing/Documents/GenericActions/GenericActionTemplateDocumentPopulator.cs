/*
 * Fills a template document for a generic action through the base populator and the retriever
 * passed to it. The header, body and footer are populated from the action alone. The item section
 * gets a deferred factory for the action's assets, ordered by product-code name. The context
 * repository type holds only an init-only list of tag types.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions
{
    public class GenericActionTemplateDocumentPopulator : BaseTemplateDocumentPopulator<GenericAction>
    {
        public GenericActionTemplateDocumentPopulator(GenericActionTagValueRetriever retriever) 
            : base(retriever) { }

        public override void Populate(TemplateDocument document, GenericAction action)
        {
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            // The lambda runs only when the base class invokes it. OrderBy puts assets with no
            // product code first, because null sorts before any string.
            document.Items = GetPopulatedTags<IAssetEntry>(document.Items, action, () => 
                action.AllAssets.OrderBy(a => a.ProductCode?.Name).ToArray());
        }
    }

    public class GenericActionTemplateTagContextRepository : ITemplateTagContextRepository
    {
        /// <summary>
        /// Settable only in an object initializer. The HTML populator creates an instance without
        /// setting it, so the list is null there.
        /// </summary>
        public List<TemplateTagTypes> EnumerableTemplateTagTypes { get; init; }
    }

}
