/*
 * Produces the parsed truck manifest template for printing. It takes the template text from the
 * device config, parses it with TemplateParser and passes the result through the override
 * processor. Finished documents are cached in memory for each default location of the current
 * session. Parsing and overrides therefore run once per location key for the life of the factory
 * instance, and each call hands back what CreateCopy returns for the cached document.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.TruckManifest.TemplateEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using Data.Repositories.Reference;
    using Extensions;
    using Interfaces;
    using ReceiptPrinting;
    using ReceiptPrinting.TemplateEngine;
    using UI.Actions;

    /// <summary>
    /// Builds and Caches templates for each location
    /// </summary>
    public class TruckManifestReceiptTemplateFactory : IReceiptTemplateFactory<TruckLoadInventoryAction>
    {
        private readonly IConfigRepository configRepository;
        private readonly TemplateParser templateParser;
        private readonly TruckManifestTemplateOverrideProcessor templateOverrideProcessor;
        private readonly IPreferencesManager preferencesManager;
        /// <summary>
        /// Keyed by location TId, with -1 standing for a session that has no default location.
        /// </summary>
        private readonly IDictionary<int, TemplateDocument> templateMap = new Dictionary<int, TemplateDocument>();

        public TruckManifestReceiptTemplateFactory(
            TemplateParser templateParser,
            TruckManifestTemplateOverrideProcessor templateOverrideProcessor,
            IPreferencesManager preferencesManager,
            IConfigRepository configRepository)
        {
            this.templateParser = templateParser;
            this.templateOverrideProcessor = templateOverrideProcessor;
            this.preferencesManager = preferencesManager;
            this.configRepository = configRepository;
        }

        public TemplateDocument CreateTemplate(TruckLoadInventoryAction action = null)
        {
            var template = this.configRepository.GetDeviceConfig().ThermalTruckManifestTemplate;

            // When no template is configured, null is returned before the cache is consulted, so
            // nothing is stored for that case.
            if (template.DoesNotHaveValue())
            {
                return null;
            }

            var locationTid = this.preferencesManager.AuthenticationSession.DefaultLocationTId ?? -1;
            if (!this.templateMap.Keys.Contains(locationTid))
            {
                var defaultTemplate = this.templateParser.Parse(template);
                var finalTemplate = this.templateOverrideProcessor.ApplyOverrides(defaultTemplate);
                this.templateMap.Add(locationTid, finalTemplate);
            }

            return this.templateMap[locationTid].CreateCopy();
        }
    }
}
