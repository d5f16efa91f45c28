/*
 * Copies a tag list by cloning each tag, so changing a copy's fields or fallback list leaves the
 * source tags alone.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using Extensions;

    public static class ListOfTemplateTagExtensions
    {
        public static List<TemplateTag> Clone(this List<TemplateTag> sourceTags)
        {
            return sourceTags.Select(tt => tt.Clone()).ToList();
        }
    }
}
