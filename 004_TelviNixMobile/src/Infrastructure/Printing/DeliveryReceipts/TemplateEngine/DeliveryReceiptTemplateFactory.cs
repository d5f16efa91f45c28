/*
 * Builds the delivery receipt template from the device config. It parses the template and applies
 * overrides once per default location, then caches the result. Each caller gets a CreateCopy of
 * the cached document, which the conditional tag processor trims when an action is given.
 * ResetTemplates clears the cache so that the next call parses again.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine;

public class DeliveryReceiptTemplateFactory : IReceiptTemplateFactory<BaseDeliveryAction>
{
    private readonly TemplateParser _templateParser;
    private readonly ConditionalTagProcessor _conditionalTagProcessor;
    private readonly TemplateOverrideProcessor _templateOverrideProcessor;
    private readonly IPreferencesManager _preferencesManager;
    private readonly IConfigRepository _configRepository;
    /// <summary>
    /// Keyed by default location id, this holds parsed documents with overrides already applied.
    /// Callers receive CreateCopy results, not these entries.
    /// </summary>
    private readonly IDictionary<int, TemplateDocument> templateMap;

    public DeliveryReceiptTemplateFactory(TemplateParser templateParser, ConditionalTagProcessor conditionalTagProcessor, TemplateOverrideProcessor templateOverrideProcessor, IPreferencesManager preferencesManager, IConfigRepository configRepository)
    {
        _templateParser = templateParser;
        _conditionalTagProcessor = conditionalTagProcessor;
        _templateOverrideProcessor = templateOverrideProcessor;
        _preferencesManager = preferencesManager;
        _configRepository = configRepository;
        templateMap = new Dictionary<int, TemplateDocument>();
    }

    public TemplateDocument CreateTemplate(BaseDeliveryAction action = null)
    {
        var template = _configRepository.GetDeviceConfig().PrintingDeliveryReceiptTemplate_V3;

        // With no configured template there is no receipt, and the caller gets null.
        if (template.DoesNotHaveValue())
        {
            return null;
        }

        // Sessions without a default location all share the -1 key.
        var locationId = _preferencesManager.AuthenticationSession.DefaultLocationTId ?? -1;

        if (!templateMap.Keys.Contains(locationId))
        {
            var document = _templateParser.Parse(template);

            var documentCopy = _templateOverrideProcessor.ApplyOverrides(document);

            // The key ignores the template text, so a changed config template is only picked up
            // after ResetTemplates.
            templateMap.Add(locationId, documentCopy);
        }

        var documentCopyToReturn = templateMap[locationId].CreateCopy();

        return action != null ? _conditionalTagProcessor.ProcessConditionalTags(documentCopyToReturn, action) : documentCopyToReturn;
    }

    public void ResetTemplates()
    {
        templateMap.Clear();
    }
}
