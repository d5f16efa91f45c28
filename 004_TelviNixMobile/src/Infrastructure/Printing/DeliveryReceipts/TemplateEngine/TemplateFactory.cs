/*
 * Builds the delivery receipt template for the current session. It reads the serialized template
 * from the device config, parses it and applies location overrides once per default location, then
 * caches the result. Each request gets a fresh copy, which can optionally be passed through
 * conditional tag processing for a given action.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class TemplateFactory
    {
        private readonly ConfigRepository configRepository;
        private readonly TemplateParser templateParser;
        private readonly ConditionalTagProcessor conditionalTagProcessor;
        private readonly TemplateOverrideProcessor templateOverrideProcessor;
        private readonly IPreferencesManager preferencesManager;
        /// <summary>
        /// Keyed by default location id, with -1 for a session that has none. It holds the parsed,
        /// overridden master template for each location, and only ResetTemplates empties it.
        /// </summary>
        private readonly IDictionary<int, TemplateDocument> templateMap = new Dictionary<int, TemplateDocument>();

        public TemplateFactory(TemplateParser templateParser, ConditionalTagProcessor conditionalTagProcessor, TemplateOverrideProcessor templateOverrideProcessor, IPreferencesManager preferencesManager, ConfigRepository configRepository)
        {
            this.templateParser = templateParser;
            this.conditionalTagProcessor = conditionalTagProcessor;
            this.templateOverrideProcessor = templateOverrideProcessor;
            this.preferencesManager = preferencesManager;
            this.configRepository = configRepository;
        }

        /// <summary>
        /// Returns null without touching the cache when the config template is empty. The cache key
        /// ignores the config text itself, so a location picks up a changed template only after
        /// ResetTemplates. The cached document itself is never returned; conditional processing and
        /// the caller both work on a CreateCopy result.
        /// </summary>
        public TemplateDocument CreateTemplate(BaseDeliveryAction action = null)
        {
            var serializedTemplate = configRepository.GetDeviceConfig().PrintingDeliveryReceiptTemplateTAMobile6;
            if (serializedTemplate.DoesNotHaveValue())
            {
                return null;
            }

            // Sessions with no default location share key -1. ApplyOverrides also returns that
            // template unchanged, because it finds no location.
            var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? -1;
            if (!templateMap.Keys.Contains(locationTId))
            {
                var template = templateParser.Parse(serializedTemplate);
                var templateWithOverrides = templateOverrideProcessor.ApplyOverrides(template);
                templateMap.Add(locationTId, templateWithOverrides);
            }

            var templateCopy = templateMap[locationTId].CreateCopy();

            if (action != null)
            {
                return conditionalTagProcessor.ProcessConditionalTags(templateCopy, action);
            }

            return templateCopy;
        }

        public void ResetTemplates()
        {
            templateMap.Clear();
        }
    }
}
