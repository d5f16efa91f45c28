/*
 * Overlays truck manifest template overrides for the current inventory location onto a parsed base
 * template. Every override for the location is parsed first, and one that fails to parse is
 * reported to the event tracker and skipped. Then, in repository order, each non-empty section of
 * an override replaces the same section of the base. A later override therefore wins over an
 * earlier one for any section both define.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
    public class TruckManifestTemplateOverrideProcessor
    {
        private readonly TemplateParser templateParser;
        private readonly IPreferencesManager preferencesManager;
        private readonly ITruckManifestTemplateOverrideRepository truckManifestTemplateOverrideRepository;

        public TruckManifestTemplateOverrideProcessor(
            TemplateParser templateParser,
            ITruckManifestTemplateOverrideRepository truckManifestTemplateOverrideRepository,
            IPreferencesManager preferencesManager)
        {
            this.templateParser = templateParser;
            this.truckManifestTemplateOverrideRepository = truckManifestTemplateOverrideRepository;
            this.preferencesManager = preferencesManager;
        }

        public TemplateDocument ApplyOverrides(TemplateDocument workingDocument)
        {
            var templateDocuments = new List<TemplateDocument>();
            var locationTId = preferencesManager.AuthenticationSession.InventoryLocation.TId;
            foreach (var overrideEntity in truckManifestTemplateOverrideRepository.GetOverridesByLocation(locationTId))
            {
                try
                {
                    var document = templateParser.Parse(overrideEntity.Content);
                    templateDocuments.Add(document);
                }
                catch (Exception ex)
                {
                    IoC.Resolve<IEventTracker>()
                        .TrackException(new Exception($"Unable to parse truck inventory template override {overrideEntity.Id}", ex));
                }

            }
            
            // Sections an override leaves empty keep the earlier content. For example, an override
            // with only a footer changes just the footer.
            foreach (var document in templateDocuments)
            {
                if (document.Header.Any())
                    workingDocument.Header = document.Header;
                if (document.Body.Any())
                    workingDocument.Body = document.Body;
                if (document.TruckInventoryLineItems.Any())
                    workingDocument.TruckInventoryLineItems = document.TruckInventoryLineItems;
                if (document.Footer.Any())
                    workingDocument.Footer = document.Footer;
            }

            // The input document is changed in place and also returned.
            return workingDocument;
        }
    }
}
