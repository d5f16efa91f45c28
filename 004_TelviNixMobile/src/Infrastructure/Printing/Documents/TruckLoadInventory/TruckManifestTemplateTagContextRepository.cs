/*
 * Names the truck inventory line items tag as the single enumerable template tag type for truck
 * manifests. Every instance returns the same static list.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
    public class TruckManifestTemplateTagContextRepository : ITemplateTagContextRepository
    {
        private static readonly List<TemplateTagTypes> enumerableTemplateTagTypes =
        [
            TemplateTagTypes.TruckInventoryLineItems
        ];

        public List<TemplateTagTypes> EnumerableTemplateTagTypes => enumerableTemplateTagTypes;
    }
}
