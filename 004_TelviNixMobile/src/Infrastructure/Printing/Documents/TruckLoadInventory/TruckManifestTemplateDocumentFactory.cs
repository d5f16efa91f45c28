/*
 * Parses the truck manifest template, applies location overrides and caches the result per default
 * location. Each call with a template that has a value gets its own copy.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
    public class TruckManifestTemplateDocumentFactory
    {
        private readonly IDictionary<int, TemplateDocument> templateMap = new Dictionary<int, TemplateDocument>();
        private readonly TemplateParser templateParser;
        private readonly TruckManifestTemplateOverrideProcessor templateOverrideProcessor;
        private readonly IPreferencesManager preferencesManager;

        public TruckManifestTemplateDocumentFactory(
            TemplateParser templateParser,
            TruckManifestTemplateOverrideProcessor templateOverrideProcessor,
            IPreferencesManager preferencesManager)
        {
            this.templateParser = templateParser;
            this.templateOverrideProcessor = templateOverrideProcessor;
            this.preferencesManager = preferencesManager;
        }

        public TemplateDocument CreateTemplateDocument(string template)
        {
            // A template without a value gives null and leaves the cache untouched.
            if (template.DoesNotHaveValue())
                return null;

            // A missing default location is keyed as -1. The key ignores the template text, so
            // once a location is cached, any template passed for it returns the cached document.
            var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? -1;
            if (!templateMap.Keys.Contains(locationTId))
            {
                var workingDocument = templateParser.Parse(template);
                var templateDocument = templateOverrideProcessor.ApplyOverrides(workingDocument);
                templateMap.Add(locationTId, templateDocument);
            }

            // Callers receive the result of CreateCopy rather than the cached instance itself.
            return templateMap[locationTId].CreateCopy();
        }
    }
}
