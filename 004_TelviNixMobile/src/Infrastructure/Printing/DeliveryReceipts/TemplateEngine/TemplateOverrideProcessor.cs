/*
 * Merges location-specific delivery receipt template overrides into a base template.
 * ApplyOverrides looks up the session's default location and parses every stored override for it.
 * It then walks the parsed overrides in repository order. For each section an override fills, it
 * replaces the base document's whole section list with the override's list. All parsing finishes
 * before any merging starts, and an override that fails to parse is reported and left out while
 * the rest still apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class TemplateOverrideProcessor
    {
        private readonly TemplateParser templateParser;
        private readonly IPreferencesManager preferencesManager;
        private readonly DeliveryReceiptTemplateOverrideRepository deliveryReceiptTemplateOverrideRepository;

        public TemplateOverrideProcessor(TemplateParser templateParser, DeliveryReceiptTemplateOverrideRepository deliveryReceiptTemplateOverrideRepository,
            IPreferencesManager preferencesManager)
        {
            this.templateParser = templateParser;
            this.deliveryReceiptTemplateOverrideRepository = deliveryReceiptTemplateOverrideRepository;
            this.preferencesManager = preferencesManager;
        }

        /// <summary>
        /// Changes and returns the same document it receives, assigning the override's list objects
        /// rather than copies. Later overrides win section by section. For example, if the first
        /// override fills Header and Footer and the second fills only Header, the result takes
        /// Header from the second, Footer from the first, and every other section from the base. An
        /// override section with no tags leaves the base section as it is, so an override cannot
        /// empty a section.
        /// </summary>
        public TemplateDocument ApplyOverrides(TemplateDocument workingDocument)
        {
            var overrideList = new List<TemplateDocument>();
            var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId;
            // Without a default location, no repository lookup happens and the input comes back
            // untouched.
            if (locationTId == null) return workingDocument;

            var serializedOverrides = deliveryReceiptTemplateOverrideRepository.GetOverridesByLocation(locationTId.Value);
            foreach (var serializedOverride in serializedOverrides)
            {
                // Each override is parsed on its own. A failure is logged through the event
                // tracker with that override's id and skipped, so one unparsable entry does not
                // abort the merge of the others.
                try
                {
                    var tempDocument = templateParser.Parse(serializedOverride.Content);
                    overrideList.Add(tempDocument);
                }
                catch (Exception ex)
                {
                    IoC.Resolve<IEventTracker>().TrackException(new Exception($"Unable to parse delivery receipt template override {serializedOverride.Id}", ex), null);
                }
            }

            // Only the sections listed below are merged. DangerousGoodsDeclaration, OrderCharges,
            // fonts, code page, line settings and document version always stay as in the base
            // document.
            foreach (var tempDocument in overrideList)
            {
                if (tempDocument.Header.Any())
                {
                    workingDocument.Header = tempDocument.Header;
                }
                
                if (tempDocument.Body.Any())
                {
                    workingDocument.Body = tempDocument.Body;
                }

                if (tempDocument.Items.Any())
                {
                    workingDocument.Items = tempDocument.Items;
                }

                if (tempDocument.AssetItems.Any())
                {
                    workingDocument.AssetItems = tempDocument.AssetItems;
                }

                if (tempDocument.HardGoodItems.Any())
                {
                    workingDocument.HardGoodItems = tempDocument.HardGoodItems;
                }

                if (tempDocument.Footer.Any())
                {
                    workingDocument.Footer = tempDocument.Footer;
                }

                if (tempDocument.DeliveredAssets.Any())
                {
                    workingDocument.DeliveredAssets = tempDocument.DeliveredAssets;
                }

                if (tempDocument.ReturnedAssets.Any())
                {
                    workingDocument.ReturnedAssets = tempDocument.ReturnedAssets;
                }

                if (tempDocument.DeliveredNotScannedAssets.Any())
                {
                    workingDocument.DeliveredNotScannedAssets = tempDocument.DeliveredNotScannedAssets;
                }

                if (tempDocument.ReturnedNotScannedAssets.Any())
                {
                    workingDocument.ReturnedNotScannedAssets = tempDocument.ReturnedNotScannedAssets;
                }

                if (tempDocument.NotScannedsByTypeSummary.Any())
                {
                    workingDocument.NotScannedsByTypeSummary = tempDocument.NotScannedsByTypeSummary;
                }

                if (tempDocument.UniqueDeliveredSummary.Any())
                {
                    workingDocument.UniqueDeliveredSummary = tempDocument.UniqueDeliveredSummary;
                }

                if (tempDocument.UniqueReturnedSummary.Any())
                {
                    workingDocument.UniqueReturnedSummary = tempDocument.UniqueReturnedSummary;
                }

                if (tempDocument.DeliveredAssetsByProductCode.Any())
                {
                    workingDocument.DeliveredAssetsByProductCode = tempDocument.DeliveredAssetsByProductCode;
                }

                if (tempDocument.ReturnedAssetsByProductCode.Any())
                {
                    workingDocument.ReturnedAssetsByProductCode = tempDocument.ReturnedAssetsByProductCode;
                }

                if (tempDocument.DeliveredHardGoodsByProductCode.Any())
                {
                    workingDocument.DeliveredHardGoodsByProductCode = tempDocument.DeliveredHardGoodsByProductCode;
                }

                if (tempDocument.BulkDeliveries.Any())
                {
                    workingDocument.BulkDeliveries = tempDocument.BulkDeliveries;
                }

                if (tempDocument.BulkDeliveriesHeader.Any())
                {
                    workingDocument.BulkDeliveriesHeader = tempDocument.BulkDeliveriesHeader;
                }

                if (tempDocument.CashOrder.Any())
                {
                    workingDocument.CashOrder = tempDocument.CashOrder;
                }
                if (tempDocument.PricingRequired.Any())
                {
                    workingDocument.PricingRequired = tempDocument.PricingRequired;
                }
            }

            return workingDocument;
        }
    }
}
