/*
 * Tells the template engine which tag types stand for repeated sections. For truck manifests, the
 * only one is TruckInventoryLineItems.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.TruckManifest
{
    using System.Collections.Generic;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
    using TelviNix.Mobile.UI.Actions;

    public class TruckManifestTemplateTagContextRepository : ITemplateTagContextRepository
    {
        private static readonly List<TemplateTagTypes> enumerableTemplateTagTypes = new()
                                                                                    {
                                                                                        TemplateTagTypes.TruckInventoryLineItems
                                                                                    };

        /// <summary>
        /// Returns the same static list instance to every caller rather than building a new list.
        /// </summary>
        public List<TemplateTagTypes> EnumerableTemplateTagTypes => enumerableTemplateTagTypes;
    }
}
