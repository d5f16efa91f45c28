/*
 * Layers per-location template overrides onto a delivery receipt template that has already been
 * parsed. ApplyOverrides takes the default location from the authentication session held by
 * preferencesManager. It loads that location's override records from the repository and parses
 * each record's Content with TemplateParser. It then applies the parsed overrides in the order the
 * repository returned them, where each non-empty section replaces the whole matching section of
 * the working document. A later override therefore wins over an earlier one for any section both
 * define, and the working document is changed in place and also returned.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateOverrideProcessor
{
    private readonly TemplateParser templateParser;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeliveryReceiptTemplateOverrideRepository deliveryReceiptTemplateOverrideRepository;

    /// <summary>
    /// All three dependencies are only read. The parser is called once per override record, and
    /// each Parse call builds a new TemplateDocument, so the parsed overrides don't share section
    /// lists with one another.
    /// </summary>
    public TemplateOverrideProcessor(TemplateParser templateParser, DeliveryReceiptTemplateOverrideRepository deliveryReceiptTemplateOverrideRepository, IPreferencesManager preferencesManager)
    {
        this.templateParser = templateParser;
        this.deliveryReceiptTemplateOverrideRepository = deliveryReceiptTemplateOverrideRepository;
        this.preferencesManager = preferencesManager;
    }

    /// <summary>
    /// Returns the same instance it was given, with some sections swapped for override sections.
    /// Any caller holding a reference to workingDocument sees those changes too.
    /// </summary>
    public TemplateDocument ApplyOverrides(TemplateDocument workingDocument)
    {
        // Every record is parsed before any section is applied, so a record that fails to parse
        // leaves no partial changes behind in the working document.
        var templateDocumentOverrides = new List<TemplateDocument>();
        var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId;

        // Without a default location the input document comes back untouched and the repository is
        // never queried.
        if (locationId == null)
        {
            return workingDocument;
        }

        // The order of this sequence sets precedence below, because the last record that defines a
        // section is the one that stays.
        var templateOverrides = deliveryReceiptTemplateOverrideRepository.GetOverridesByLocation(locationId.Value);

        foreach (var templateOverrideRecord in templateOverrides)
        {
            // Each record is parsed on its own so that one bad override doesn't stop the others
            // from being applied.
            try
            {
                var document = templateParser.Parse(templateOverrideRecord.Content);
                templateDocumentOverrides.Add(document);
            }
            catch (Exception ex)
            {
                // The failure is tracked with the record's Id and the parse exception as inner
                // exception, then the record is skipped. Nothing is rethrown to the caller.
                IoC.Resolve<IEventTracker>().TrackException(new Exception($"Unable to parse delivery receipt template override {templateOverrideRecord.Id}", ex));
            }
        }

        // Sections are replaced, not merged. Example: with two overrides, where the first defines
        // Header and Footer and the second only Footer, the result has the first override's
        // Header, the second's Footer, and the original Body.
        foreach (var templateDocumentOverride in templateDocumentOverrides)
        {
            // An empty section counts as not given, so the working document keeps its own list for
            // it.
            if (templateDocumentOverride.Header.Any())
            {
                // The list is assigned by reference, so afterwards the working document and the
                // parsed override hold the same list instance.
                workingDocument.Header = templateDocumentOverride.Header;
            }

            if (templateDocumentOverride.Body.Any())
            {
                workingDocument.Body = templateDocumentOverride.Body;
            }

            if (templateDocumentOverride.Items.Any())
            {
                workingDocument.Items = templateDocumentOverride.Items;
            }

            if (templateDocumentOverride.AssetItems.Any())
            {
                workingDocument.AssetItems = templateDocumentOverride.AssetItems;
            }

            if (templateDocumentOverride.UniqueAssetItems.Any())
            {
                workingDocument.UniqueAssetItems = templateDocumentOverride.UniqueAssetItems;
            }

            if (templateDocumentOverride.NotScannedAssetItems.Any())
            {
                workingDocument.NotScannedAssetItems = templateDocumentOverride.NotScannedAssetItems;
            }

            if (templateDocumentOverride.HardGoodItems.Any())
            {
                workingDocument.HardGoodItems = templateDocumentOverride.HardGoodItems;
            }

            if (templateDocumentOverride.ServiceItems.Any())
            {
                workingDocument.ServiceItems = templateDocumentOverride.ServiceItems;
            }

            if (templateDocumentOverride.Footer.Any())
            {
                workingDocument.Footer = templateDocumentOverride.Footer;
            }

            if (templateDocumentOverride.DeliveredAssets.Any())
            {
                workingDocument.DeliveredAssets = templateDocumentOverride.DeliveredAssets;
            }

            if (templateDocumentOverride.ReturnedAssets.Any())
            {
                workingDocument.ReturnedAssets = templateDocumentOverride.ReturnedAssets;
            }

            if (templateDocumentOverride.DeliveredNotScannedAssets.Any())
            {
                workingDocument.DeliveredNotScannedAssets = templateDocumentOverride.DeliveredNotScannedAssets;
            }

            if (templateDocumentOverride.ReturnedNotScannedAssets.Any())
            {
                workingDocument.ReturnedNotScannedAssets = templateDocumentOverride.ReturnedNotScannedAssets;
            }

            if (templateDocumentOverride.NotScannedsByTypeSummary.Any())
            {
                workingDocument.NotScannedsByTypeSummary = templateDocumentOverride.NotScannedsByTypeSummary;
            }

            if (templateDocumentOverride.UniqueDeliveredSummary.Any())
            {
                workingDocument.UniqueDeliveredSummary = templateDocumentOverride.UniqueDeliveredSummary;
            }

            if (templateDocumentOverride.UniqueReturnedSummary.Any())
            {
                workingDocument.UniqueReturnedSummary = templateDocumentOverride.UniqueReturnedSummary;
            }

            if (templateDocumentOverride.DeliveredAssetsByProductCode.Any())
            {
                workingDocument.DeliveredAssetsByProductCode = templateDocumentOverride.DeliveredAssetsByProductCode;
            }

            if (templateDocumentOverride.DeliveredAssetsByProductCodeCompanyOwned.Any())
            {
                workingDocument.DeliveredAssetsByProductCodeCompanyOwned = templateDocumentOverride.DeliveredAssetsByProductCodeCompanyOwned;
            }

            if (templateDocumentOverride.DeliveredAssetsByProductCodeCustomerOwned.Any())
            {
                workingDocument.DeliveredAssetsByProductCodeCustomerOwned = templateDocumentOverride.DeliveredAssetsByProductCodeCustomerOwned;
            }

            if (templateDocumentOverride.ReturnedAssetsByProductCode.Any())
            {
                workingDocument.ReturnedAssetsByProductCode = templateDocumentOverride.ReturnedAssetsByProductCode;
            }

            if (templateDocumentOverride.ReturnedAssetsByProductCodeCompanyOwned.Any())
            {
                workingDocument.ReturnedAssetsByProductCodeCompanyOwned = templateDocumentOverride.ReturnedAssetsByProductCodeCompanyOwned;
            }

            if (templateDocumentOverride.ReturnedAssetsByProductCodeCustomerOwned.Any())
            {
                workingDocument.ReturnedAssetsByProductCodeCustomerOwned = templateDocumentOverride.ReturnedAssetsByProductCodeCustomerOwned;
            }

            if (templateDocumentOverride.DeliveredHardGoodsByProductCode.Any())
            {
                workingDocument.DeliveredHardGoodsByProductCode = templateDocumentOverride.DeliveredHardGoodsByProductCode;
            }

            // BulkDeliveriesHeader is tested separately from BulkDeliveries, so an override can
            // replace one of them without the other.
            if (templateDocumentOverride.BulkDeliveries.Any())
            {
                workingDocument.BulkDeliveries = templateDocumentOverride.BulkDeliveries;
            }

            if (templateDocumentOverride.BulkDeliveriesHeader.Any())
            {
                workingDocument.BulkDeliveriesHeader = templateDocumentOverride.BulkDeliveriesHeader;
            }

            if (templateDocumentOverride.Payments.Any())
            {
                workingDocument.Payments = templateDocumentOverride.Payments;
            }

            if (templateDocumentOverride.CashOrder.Any())
            {
                workingDocument.CashOrder = templateDocumentOverride.CashOrder;
            }

            if (templateDocumentOverride.PricingRequired.Any())
            {
                workingDocument.PricingRequired = templateDocumentOverride.PricingRequired;
            }

            if (templateDocumentOverride.CompletedPayments.Any())
            {
                workingDocument.CompletedPayments = templateDocumentOverride.CompletedPayments;
            }

            if (templateDocumentOverride.CompletedCashPayments.Any())
            {
                workingDocument.CompletedCashPayments = templateDocumentOverride.CompletedCashPayments;
            }

            if (templateDocumentOverride.CompletedCheckPayments.Any())
            {
                workingDocument.CompletedCheckPayments = templateDocumentOverride.CompletedCheckPayments;
            }

            if (templateDocumentOverride.ElectronicGuideNumbers.Any())
            {
                workingDocument.ElectronicGuideNumbers = templateDocumentOverride.ElectronicGuideNumbers;
            }

            if (templateDocumentOverride.LotsByCompositeProductCode.Any())
            {
                workingDocument.LotsByCompositeProductCode = templateDocumentOverride.LotsByCompositeProductCode;
            }
        }

        // Any section that no override defined still holds its original list.
        return workingDocument;
    }
}
