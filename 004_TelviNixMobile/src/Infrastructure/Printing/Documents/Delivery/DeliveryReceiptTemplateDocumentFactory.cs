/*
 * Builds delivery receipt templates from the device's configured template text, parsing it and
 * applying overrides once per default location and caching the result. Each call hands out the
 * result of CreateCopy on the cached template, and when an action is given, runs conditional tag
 * processing on that copy instead of the cached entry. ResetTemplates empties the cache so the
 * next call parses the configuration again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery {
    public class DeliveryReceiptTemplateDocumentFactory {
        private TemplateParser templateParser;
        private ConditionalTagProcessor conditionalTagProcessor;
        private TemplateOverrideProcessor templateOverrideProcessor;
        private IPreferencesManager preferencesManager;
        private IConfigRepository configRepository;

        /// <summary>
        /// Keyed by the session's default location id, or -1 when none is set, and filled lazily by
        /// CreateTemplate.
        /// </summary>
        private readonly IDictionary<int, TemplateDocument> templateMap;

        public DeliveryReceiptTemplateDocumentFactory(TemplateParser templateParser, ConditionalTagProcessor conditionalTagProcessor, TemplateOverrideProcessor templateOverrideProcessor,
            IPreferencesManager preferencesManager, IConfigRepository configRepository) {
            this.templateParser = templateParser;
            this.conditionalTagProcessor = conditionalTagProcessor;
            this.templateOverrideProcessor = templateOverrideProcessor;
            this.preferencesManager = preferencesManager;
            this.configRepository = configRepository;

            templateMap = new Dictionary<int, TemplateDocument>();
        }

        public TemplateDocument CreateTemplate(BaseDeliveryAction action = null) {
            var templateContent = configRepository.GetDeviceConfig().PrintingDeliveryReceiptTemplate_V3;
            // When no template is configured, no document is built and callers get null.
            if (templateContent.DoesNotHaveValue()) return null;

            var locationTid = preferencesManager.AuthenticationSession.DefaultLocationTId ?? -1;

            // Parsing and overrides run only on the first call for a location, until
            // ResetTemplates clears the map.
            if (!templateMap.Keys.Contains(locationTid)) {
                var template = templateParser.Parse(templateContent);
                var templateWithOverrides = templateOverrideProcessor.ApplyOverrides(template);

                templateMap.Add(locationTid, templateWithOverrides);
            }

            var templateCopy = templateMap[locationTid].CreateCopy();

            // Without an action, the copy is returned with its conditional tags left unprocessed.
            return action != null ? conditionalTagProcessor.ProcessConditionalTags(templateCopy, action) : templateCopy;
        }

        public void ResetTemplates() {
            templateMap.Clear();
        }
    }
}
