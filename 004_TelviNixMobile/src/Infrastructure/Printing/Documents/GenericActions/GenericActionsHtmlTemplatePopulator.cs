/*
 * Builds an HTML document for a generic action from the action's own print template, with
 * population driven by the base class. The base class calls back for tags that need a context.
 * Only the Items tag is handled here: the item template is expanded over the action's assets,
 * sorted by product-code name. Any other tag returns false with an empty output.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions
{
    public class GenericActionsHtmlTemplatePopulator : BaseHtmlTemplatePopulator<GenericAction>
    {
        private readonly GenericAction action;

        public GenericActionsHtmlTemplatePopulator(GenericAction action, GenericActionTagValueRetriever tagValueRetriever) 
            : base(action.PrintTemplate, new GenericActionTemplateTagContextRepository(), tagValueRetriever, action)
        {
            this.action = action;
        }

        protected override bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>> tagMapping, ITemplateTag templateTag,
            string itemTemplate, out string populatedItemTemplateInternal)
        {
            populatedItemTemplateInternal = string.Empty;

            // The short-circuit means the asset list is built only for the Items tag.
            return templateTag.TagType == TemplateTagTypes.Items 
               && TryPopulateWithContextInternal(tagMapping, GetAssets(), itemTemplate, out populatedItemTemplateInternal);
        }

        /// <summary>
        /// Uses the same ordering as the thermal populator, so both formats list assets in the same
        /// order.
        /// </summary>
        private List<IAssetEntry> GetAssets() => action.AllAssets.OrderBy(a => a.ProductCode?.Name).ToList();
    }
}
