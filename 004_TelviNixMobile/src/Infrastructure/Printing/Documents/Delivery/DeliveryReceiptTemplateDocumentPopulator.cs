/*
 * Fills a delivery receipt template from one delivery action by replacing each section's tag list
 * with populated tags. Header, body, footer and some flag sections are filled from the action
 * alone; repeating sections are expanded once per line item, asset, order charge, bulk entry,
 * payment or grouped product code. Populate is the single entry point and calls the three private
 * helpers. Line-item sections pass through GetPopulatedLineItemTags, which splits header tags from
 * per-item tags and applies the device's suppression strategy. Order charges use their own value
 * lookup on the shared tag value retriever, which Populate also configures before any section is
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class DeliveryReceiptTemplateDocumentPopulator : BaseTemplateDocumentPopulator<BaseDeliveryAction>
    {
        private readonly AssetTypeRepository assetTypeRepository;
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// The same retriever instance is handed to the base class, so the flag Populate sets on it
        /// is visible to every tag lookup made through either class.
        /// </summary>
        private readonly ThermalDeliveryReceiptTagValueRetriever tagValueRetriever;
        /// <summary>
        /// Built once from the device config at construction; its IsValid decides whether the
        /// lots-by-composite-product-code section gets any rows.
        /// </summary>
        private readonly CompositeProductCodeConfiguration compositeProductCodeConfiguration;

        public DeliveryReceiptTemplateDocumentPopulator(AssetTypeRepository assetTypeRepository,
                                                        IDeviceConfigManager deviceConfigManager,
                                                        ThermalDeliveryReceiptTagValueRetriever tagValueRetriever) : base(tagValueRetriever)
        {
            this.assetTypeRepository = assetTypeRepository;
            this.tagValueRetriever = tagValueRetriever;
            this.deviceConfig = deviceConfigManager.Current;
            this.compositeProductCodeConfiguration = CompositeProductCodeConfiguration.CreateFrom(this.deviceConfig);
        }

        public override void Populate(TemplateDocument document, BaseDeliveryAction action)
        {
            // Set before any section is populated so that every tag value computed below sees
            // whether this particular document has a bulk deliveries section.
            tagValueRetriever.HasBulkDeliveriesSection = document.HasBulkDeliveriesTag;

            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
            // Copied into a local so the asset lambdas below capture a plain bool rather than the
            // document.
            var docHasBulkDeliveries = document.HasBulkDeliveriesTag;

            // The three Items, DeliveredItems and ReturnedItems sections use all line item types
            // and differ only in direction: both, ship only and return only.
            document.Items = GetPopulatedLineItemTags(
                templateTags: document.Items,
                action: action,
                lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                    action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All,
                    DeliveryDirection.ShipAndReturn));

            document.DeliveredItems = GetPopulatedLineItemTags(
                templateTags: document.DeliveredItems,
                action: action,
                lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                    action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All,
                    DeliveryDirection.Ship));

            document.ReturnedItems = GetPopulatedLineItemTags(
                templateTags: document.ReturnedItems,
                action: action,
                lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                    action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All,
                    DeliveryDirection.Return));

            // The next three sections keep both directions but narrow the line items to one type
            // each: assets, hard goods or services.
            document.AssetItems = GetPopulatedLineItemTags(
              templateTags: document.AssetItems,
              action: action,
              lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                  action,
                  DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems,
                  DeliveryDirection.ShipAndReturn));

            document.HardGoodItems = GetPopulatedLineItemTags(
              templateTags: document.HardGoodItems,
              action: action,
              lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                  action,
                  DeliveryReceiptTemplateTagContextRepository.LineItemTypes.HardGoodLineItems,
                  DeliveryDirection.ShipAndReturn));

            document.ServiceItems = GetPopulatedLineItemTags(
              templateTags: document.ServiceItems,
              action: action,
              lineItems: DeliveryReceiptTemplateTagContextRepository.GetLineItems(
                  action,
                  DeliveryReceiptTemplateTagContextRepository.LineItemTypes.ServiceLineItems,
                  DeliveryDirection.ShipAndReturn));

            // Across these four asset sections the second GetAssets argument is true for delivered
            // and false for returned sections, and the third is true for scanned and false for
            // not-scanned sections.
            document.DeliveredAssets = GetPopulatedTags(document.DeliveredAssets, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action, true, true, docHasBulkDeliveries));

            document.ReturnedAssets = GetPopulatedTags(document.ReturnedAssets, action,
                                                       () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action, false, true, docHasBulkDeliveries));

            document.DeliveredNotScannedAssets = GetPopulatedTags(document.DeliveredNotScannedAssets, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action, true, false, docHasBulkDeliveries));

            document.ReturnedNotScannedAssets = GetPopulatedTags(document.ReturnedNotScannedAssets, action,
                                                       () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action, false, false, docHasBulkDeliveries));

            // The delegate yields true only when no asset in the action is a ship; for an action
            // with no assets it is also true, because All on an empty sequence returns true.
            document.UniqueDeliveredSummary = GetPopulatedTags(document.UniqueDeliveredSummary, action, () => action.Assets.All(ast => !ast.IsShip));

            // Mirror of the delivered summary: true only when every asset is a ship, and likewise
            // true for an empty asset list.
            document.UniqueReturnedSummary = GetPopulatedTags(document.UniqueReturnedSummary, action, () => action.Assets.All(ast => ast.IsShip));

            document.NotScannedsByTypeSummary = GetPopulatedTags(document.NotScannedsByTypeSummary,
                action,
                () => DeliveryReceiptTemplateTagContextRepository.GetNsByAssetTypeGroup(action));

            // Each of the six product-code sections passes the paperless delivery feature flag as
            // a second delegate to the base overload, alongside its data source.
            document.DeliveredAssetsByProductCode = GetPopulatedTags(document.DeliveredAssetsByProductCode, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(action, true, docHasBulkDeliveries),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            // The company-owned and customer-owned variants call the unique-assets grouping with
            // an ownership filter, whereas the plain sections call the non-unique grouping.
            document.DeliveredAssetsByProductCodeCompanyOwned = GetPopulatedTags(document.DeliveredAssetsByProductCodeCompanyOwned, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action, true, docHasBulkDeliveries, AssetOwnership.CompanyOwned),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.DeliveredAssetsByProductCodeCustomerOwned = GetPopulatedTags(document.DeliveredAssetsByProductCodeCustomerOwned, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action, true, docHasBulkDeliveries, AssetOwnership.CustomerOwned),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCode = GetPopulatedTags(document.ReturnedAssetsByProductCode, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(action, false, docHasBulkDeliveries),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCodeCompanyOwned = GetPopulatedTags(document.ReturnedAssetsByProductCodeCompanyOwned, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action, false, docHasBulkDeliveries, AssetOwnership.CompanyOwned),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCodeCustomerOwned = GetPopulatedTags(document.ReturnedAssetsByProductCodeCustomerOwned, action,
                                                        () => DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action, false, docHasBulkDeliveries, AssetOwnership.CustomerOwned),
                                                        () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.DeliveredHardGoodsByProductCode = GetPopulatedTags(document.DeliveredHardGoodsByProductCode, action,
                                                                        () => action.HardGoods);

            document.OrderCharges = GetPopulatedOrderCharges(document.OrderCharges, action);

            document.BulkDeliveriesHeader = GetPopulatedTags(document.BulkDeliveriesHeader, action);

            // The data delegate mutates each bulk entry before returning it, copying
            // ItemNumberForBulkFills from the entry's asset type; the second delegate passes false
            // when the action has no bulk deliveries.
            document.BulkDeliveries = GetPopulatedTags(document.BulkDeliveries, action,
                                                       () =>
                                                        {
                                                            // ToList is needed to reach List.ForEach; the
                                                            // entries themselves are the same objects that are
                                                            // returned afterwards.
                                                            action.BulkDeliveryEntries.ToList().ForEach(bulkTankEntry =>
                                                            {
                                                                var assetType = this.assetTypeRepository.Get(bulkTankEntry.ProductCode.AssetTypeId);
                                                                bulkTankEntry.ItemNumberForBulkFills = assetType.ItemNumberForBulkFills;
                                                            });
                                                            return action.BulkDeliveryEntries;
                                                        }, () => !action.HasNoBulkDeliveries);

            // Actions that are not a DeliveryAction, or whose Payments is null, produce an empty
            // payment section instead of a null source.
            document.Payments = GetPopulatedTags(document.Payments, action, () => (action as DeliveryAction)?.Payments ?? Enumerable.Empty<Payment>());

            // Same fallback as payments: any other action type, or a null result, yields an empty
            // array of guide numbers.
            document.ElectronicGuideNumbers = GetPopulatedTags(document.ElectronicGuideNumbers,
                                                               action,
                                                               () => (action as DeliveryAction)?.GetDeliveryGuideNumbers() ?? Array.Empty<Models.ElectronicGuideNumbers.DeliveryGuideNumber>());

            document.LotsByCompositeProductCode = GetPopulatedTags<CompositeProductCodeLineItem>(document.LotsByCompositeProductCode,
                action,
                () =>
                {
                    // With an invalid configuration no composite codes can be built, so the
                    // section is filled from an empty sequence.
                    if (compositeProductCodeConfiguration.IsValid == false)
                    {
                        return Array.Empty<CompositeProductCodeLineItem>();
                    }

                    // Takes asset line items in both directions, keeps those with shipped
                    // lot-numbered entries, maps each product code to its composite code and
                    // merges line items sharing a composite code. For example, two line items
                    // whose codes map to the same composite code become one row holding both
                    // items' asset entries. Rows are then ordered by core name, unit of measure
                    // and capacity.
                    return DeliveryReceiptTemplateTagContextRepository.GetLineItems(action, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems, DeliveryDirection.ShipAndReturn)
                            .Where(HasUniqueShipsWithLotNumbers)
                            .Select(li => new
                            {
                                AssetEntries = li.Assets.OfType<AssetEntry>(),
                                ProductCode = compositeProductCodeConfiguration.CreateCompositeProductCode(li.ProductCode)
                            })
                            .GroupBy(x => x.ProductCode, x => x.AssetEntries)
                            .ToDictionary(g => g.Key, g => g.SelectMany(ae => ae))
                            .Select(item => new CompositeProductCodeLineItem
                            {
                                ProductCode = item.Key,
                                AssetEntries = item.Value
                            })
                            .OrderBy(li => li.ProductCode.CoreProductCodeName)
                            .ThenBy(li => li.ProductCode.CapacityUnitOfMeasure)
                            .ThenBy(li => li.ProductCode.Capacity);
                });

            // Like the header and footer, these two sections take no row source and are filled
            // from the action alone.
            document.CashOrder = GetPopulatedTags(document.CashOrder, action);

            document.PricingRequired = GetPopulatedTags(document.PricingRequired, action);
        }

        /// <summary>
        /// A line item qualifies if it has ships and at least one of its AssetEntry assets carries
        /// a lot number; assets of other types are ignored by the check.
        /// </summary>
        private static bool HasUniqueShipsWithLotNumbers(OrderLineItem lineItem)
        {
            if (lineItem.HasShips)
            {
                return lineItem.Assets.OfType<AssetEntry>().Any(ae => ae.HasLotNumber);
            }

            return false;
        }

        /// <summary>
        /// Expands a line-item section: header tags appear once at the top, and every other tag is
        /// cloned and populated once per line item that survives the suppression strategy.
        /// </summary>
        private List<TemplateTag> GetPopulatedLineItemTags(List<TemplateTag> templateTags, BaseDeliveryAction action, List<OrderLineItem> lineItems)
        {
            var populatedLineItems = new List<TemplateTag>();
            // An empty template section or an empty line-item list yields an empty list, so no
            // header is printed for a section with nothing in it.
            if (templateTags.None() || lineItems.None())
            {
                return populatedLineItems;
            }

            // SectionHeader and SectionHeaderCr tags go to the header part; every other tag is
            // repeated per line item in template order.
            var (headerTags, lineItemTags) = templateTags.Partition(
                tag => tag.TagType == TemplateTagTypes.SectionHeader || tag.TagType == TemplateTagTypes.SectionHeaderCr);

            // Headers are cloned so the template's own tags stay unchanged, and they are populated
            // without a line item. They are added before suppression is checked, so if every item
            // is suppressed the result holds headers only.
            populatedLineItems.AddRange(
                headerTags
                    .Select(t => t.Clone())
                    .Select(t => GetPopulatedTag(t, action)));

            foreach (var lineItemLocal in lineItems)
            {
                // A strategy value matched by neither case lets every line item through. Example:
                // an item with ship total 0 and return quantity 2 is kept under the
                // ship-and-return rule but dropped under the ship-only rule.
                switch (deviceConfig.DeliveryReceiptLineItemSuppressionStrategy)
                {
                    case LineItemSuppressionStrategy.SuppressLineItemIfShipAndReturnCountIsZero:
                        if (lineItemLocal.ActualShipQuantityTotal == 0M && lineItemLocal.ActualReturnQuantity == 0)
                        {
                            continue;
                        }
                        break;
                    case LineItemSuppressionStrategy.SuppressLineItemIfShipCountIsZero:
                        if (lineItemLocal.ActualShipQuantityTotal == 0M)
                        {
                            continue;
                        }
                        break;
                }

                // Each surviving line item gets fresh clones of the per-item tags, so values
                // populated for one item never overwrite another's.
                populatedLineItems.AddRange(
                    lineItemTags
                        .Select(tag => tag.Clone())
                        .Select(clone => GetPopulatedTag(clone, action, lineItemLocal)));
            }

            return populatedLineItems;
        }

        /// <summary>
        /// Expands the order-charges section: unlike line items there is no header split, so every
        /// tag in the section repeats once per order charge.
        /// </summary>
        private List<TemplateTag> GetPopulatedOrderCharges(List<TemplateTag> orderChargeTags, BaseDeliveryAction action)
        {
            var populatedOrderCharges = new List<TemplateTag>();

            if (orderChargeTags.None())
            {
                return populatedOrderCharges;
            }

            // Fetched only after the tag check, so no charges are looked up when the template has
            // no order-charges section.
            var orderCharges = DeliveryReceiptTemplateTagContextRepository.GetOrderCharges(action);
            if (orderCharges.Any() == false)
            {
                return populatedOrderCharges;
            }

            foreach (var orderChargeLocal in orderCharges)
            {
                populatedOrderCharges.AddRange(
                    orderChargeTags
                        .Select(tag => tag.Clone())
                        .Select(clone => GetPopulatedOrderChargesTag(clone, action, orderChargeLocal)));
            }

            return populatedOrderCharges;
        }

        /// <summary>
        /// Routes the value lookup to GetOrderChargesTagValue with the specific charge, rather than
        /// the retriever's usual action or line-item lookup.
        /// </summary>
        private TemplateTag GetPopulatedOrderChargesTag(TemplateTag tag, BaseDeliveryAction deliveryAction, OrderLineItem orderCharge)
        {
            return GetPopulatedTag(tag, (t) => tagValueRetriever.GetOrderChargesTagValue(t, deliveryAction, orderCharge));
        }
    }
}
