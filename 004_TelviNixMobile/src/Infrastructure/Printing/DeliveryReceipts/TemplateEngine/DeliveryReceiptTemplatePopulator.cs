/*
 * Fills each tag section of a receipt template document with printable text for one delivery
 * action. PopulateTagValues first stores the document and a TemplateDetails built for the action
 * in fields, then rebuilds every section list in turn. Plain sections get one populated clone of
 * each tag. Data-driven sections print their section-header tags once, then repeat the remaining
 * tags for each data item. Line-item sections also apply the device's suppression strategy. Each
 * clone is resolved through the tag value retriever, trying fallback tags until one produces text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Repositories;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    /// <summary>
    /// Produces new tag lists for every section of the document it is given, so the template's own
    /// lists are replaced, not edited in place.
    /// </summary>
    public class DeliveryReceiptTemplatePopulator : IReceiptTemplatePopulator<BaseDeliveryAction>
    {
        /// <summary>
        /// Taken once from the config manager at construction; it supplies the suppression strategy
        /// and the paperless-delivery switch.
        /// </summary>
        private readonly DeviceConfig deviceConfig;
        private readonly DeliveryReceiptTagValueRetriever tagValueRetriever;
        private readonly AssetTypeRepository assetTypeRepository;
        /// <summary>
        /// Built from deviceConfig in the constructor and used only for the
        /// LotsByCompositeProductCode section.
        /// </summary>
        private readonly CompositeProductCodeConfiguration compositeProductCodeConfiguration;
        /// <summary>
        /// Set at the start of each PopulateTagValues call and read by the deferred data lambdas
        /// for HasBulkDeliveriesTag, so it must be assigned before any section is populated.
        /// </summary>
        private TemplateDocument templateDocument;
        /// <summary>
        /// Per-call context handed to every tag value lookup; like templateDocument, it is
        /// overwritten on each PopulateTagValues call.
        /// </summary>
        private TemplateDetails templateDetails;


        public DeliveryReceiptTemplatePopulator(DeliveryReceiptTagValueRetriever tagValueRetriever,
            AssetTypeRepository assetTypeRepository, IDeviceConfigManager deviceConfigManager)
        {
            this.tagValueRetriever = tagValueRetriever;
            this.assetTypeRepository = assetTypeRepository;
            // Captures the Current config object as it is at construction, and this instance keeps
            // using that object.
            this.deviceConfig = deviceConfigManager.Current;
            this.compositeProductCodeConfiguration = CompositeProductCodeConfiguration.CreateFrom(deviceConfig);
        }

        public void PopulateTagValues(TemplateDocument document, BaseDeliveryAction action)
        {
            // Both fields must be set before the section calls below, because every
            // GetPopulatedTag overload reads templateDetails and several data lambdas read
            // templateDocument.
            this.templateDocument = document;
            this.templateDetails = TemplateDetails.For(action,
                new StandardAssetFormatter(),
                document.HasBulkDeliveriesTag);
            document.Header = this.GetPopulatedTags(document.Header, action);
            document.Body = this.GetPopulatedTags(document.Body, action);
            document.Footer = this.GetPopulatedTags(document.Footer, action);
            // Items takes the repository's default line-item selection, while the next two
            // sections narrow all line-item types to ship or return direction.
            document.Items = this.GetPopulatedLineItemTags(document.Items, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action));
            document.DeliveredItems = this.GetPopulatedLineItemTags(document.DeliveredItems, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All, DeliveryDirection.Ship));
            document.ReturnedItems = this.GetPopulatedLineItemTags(document.ReturnedItems, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All, DeliveryDirection.Return));
            document.AssetItems = this.GetPopulatedLineItemTags(document.AssetItems, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems));
            document.HardGoodItems = this.GetPopulatedLineItemTags(document.HardGoodItems, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.HardGoodLineItems));
            document.ServiceItems = this.GetPopulatedLineItemTags(document.ServiceItems, action,
                DeliveryReceiptTemplateTagContextRepository.GetLineItems(action,
                    DeliveryReceiptTemplateTagContextRepository.LineItemTypes.ServiceLineItems));
            // The four asset sections differ only in the two flags: ships true or false picks
            // delivered or returned, and scanned true or false picks scanned or not-scanned
            // assets.
            document.DeliveredAssets = this.GetPopulatedTags(document.DeliveredAssets, action,
                () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action,
                    shipsPredicate: true, scannedPredicate: true, templateDocument.HasBulkDeliveriesTag));
            document.ReturnedAssets = this.GetPopulatedTags(document.ReturnedAssets, action,
                () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action,
                    shipsPredicate: false, scannedPredicate: true, templateDocument.HasBulkDeliveriesTag));
            document.DeliveredNotScannedAssets = this.GetPopulatedTags(document.DeliveredNotScannedAssets, action,
                () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action,
                    shipsPredicate: true, scannedPredicate: false, templateDocument.HasBulkDeliveriesTag));
            document.ReturnedNotScannedAssets = this.GetPopulatedTags(document.ReturnedNotScannedAssets, action,
                () => DeliveryReceiptTemplateTagContextRepository.GetAssets(action,
                    shipsPredicate: false, scannedPredicate: false, templateDocument.HasBulkDeliveriesTag));
            // This lambda returns a bool, so it binds to the canProcess overload: the section is
            // emitted only when no asset has IsShip set, which includes an action with no assets
            // at all.
            document.UniqueDeliveredSummary = this.GetPopulatedTags(document.UniqueDeliveredSummary, action, () => action.Assets.All(ast => !ast.IsShip));
            // Mirrors the line above: emitted only when every asset is a ship, or when there are
            // no assets.
            document.UniqueReturnedSummary = this.GetPopulatedTags(document.UniqueReturnedSummary, action, () => action.Assets.All(ast => ast.IsShip));
            document.NotScannedsByTypeSummary = this.GetPopulatedTags(document.NotScannedsByTypeSummary, action,
                () => DeliveryReceiptTemplateTagContextRepository.GetNsByAssetTypeGroup(action));
            // The product-code groupings print only when the paperless delivery feature is on, but
            // the grouping lambda still runs first, because the data is fetched before canProcess
            // is checked.
            document.DeliveredAssetsByProductCode = this.GetPopulatedTags(document.DeliveredAssetsByProductCode,
                action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(action,
                        isShip: true, hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag),
                () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            // The company-owned and customer-owned variants use the unique grouping call, filtered
            // by ownership.
            document.DeliveredAssetsByProductCodeCompanyOwned = this.GetPopulatedTags(
                document.DeliveredAssetsByProductCodeCompanyOwned,
                action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action,
                        isShip: true, hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag,
                        ownership: AssetOwnership.CompanyOwned),
                () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.DeliveredAssetsByProductCodeCustomerOwned = this.GetPopulatedTags(
                document.DeliveredAssetsByProductCodeCustomerOwned,
                action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action,
                        isShip: true, hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag,
                        ownership: AssetOwnership.CustomerOwned),
                () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCode = this.GetPopulatedTags(document.ReturnedAssetsByProductCode,
                action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(action,
                        isShip: false,
                        hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag),
                () => deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCodeCompanyOwned = this.GetPopulatedTags(
                document.ReturnedAssetsByProductCodeCompanyOwned,
                action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action,
                        isShip: false, hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag,
                        ownership: AssetOwnership.CompanyOwned), () =>
                    deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            document.ReturnedAssetsByProductCodeCustomerOwned = this.GetPopulatedTags(
                document.ReturnedAssetsByProductCodeCustomerOwned, action, () =>
                    DeliveryReceiptTemplateTagContextRepository.GetUniqueAssetsGroupedByProductCode(action,
                        isShip: false, hasBulkDeliveries: templateDocument.HasBulkDeliveriesTag,
                        ownership: AssetOwnership.CustomerOwned), () =>
                    deviceConfig.IsPaperlessDeliveryFeatureEnabled);

            // The element type is inferred from action.HardGoods, and each hard good becomes the
            // tag context for one repeated row.
            document.DeliveredHardGoodsByProductCode =
                this.GetPopulatedTags(document.DeliveredHardGoodsByProductCode, action,
                    () => action.HardGoods);

            // Order charges use their own retriever method, and no section-header split is done
            // for them.
            document.OrderCharges = this.GetPopulatedOrderCharges(document.OrderCharges, action);

            document.BulkDeliveriesHeader = this.GetPopulatedTags(document.BulkDeliveriesHeader, action);

            // Gated on the action having bulk deliveries. The data lambda still runs before that
            // gate is evaluated.
            document.BulkDeliveries = this.GetPopulatedTags(document.BulkDeliveries, action,
                () =>
                {
                    // Before the entries are returned, each one gets ItemNumberForBulkFills copied
                    // from its product code's asset type, so bulk rows can print it.
                    action.BulkDeliveryEntries.ToList().ForEach(bulkTankEntry =>
                    {
                        var assetType = this.assetTypeRepository.Get(bulkTankEntry.ProductCode.AssetTypeId);
                        bulkTankEntry.ItemNumberForBulkFills = assetType.ItemNumberForBulkFills;
                    });
                    return action.BulkDeliveryEntries;
                }, () => !action.HasNoBulkDeliveries);

            // Only a DeliveryAction carries payments. For any other BaseDeliveryAction the data is
            // empty and the section prints nothing.
            document.Payments = this.GetPopulatedTags(document.Payments, action,
                () => (action as DeliveryAction)?.Payments ?? Enumerable.Empty<Payment>());

            document.ElectronicGuideNumbers = this.GetPopulatedTags(document.ElectronicGuideNumbers, action,
                () => (action as DeliveryAction)?.GetDeliveryGuideNumbers() ??
                      Array.Empty<ElectronicGuideNumbers.DeliveryGuideNumber>());

            // Groups lot-numbered ship lines under a composite product code. For example, if two
            // asset line items map to equal composite codes, they collapse into one row that holds
            // both sets of asset entries.
            document.LotsByCompositeProductCode = this.GetPopulatedTags(document.LotsByCompositeProductCode, action,
                () =>
                {
                    // Without a valid composite configuration, no composite codes can be made, so
                    // the section is left empty.
                    if (!this.compositeProductCodeConfiguration.IsValid)
                    {
                        return Enumerable.Empty<CompositeProductCodeLineItem>();
                    }

                    // The filter keeps only lines that qualify, but AssetEntries then includes
                    // every AssetEntry on a kept line, including entries without a lot number.
                    // Rows are sorted by core product name, then capacity unit, then capacity.
                    return DeliveryReceiptTemplateTagContextRepository
                        .GetLineItems(action, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems)
                        .Where(HasUniqueShipsWithLotNumbers)
                        .Select(li => new
                        {
                            AssetEntries = li.Assets.OfType<AssetEntry>(),
                            ProductCode = this.compositeProductCodeConfiguration.CreateCompositeProductCode(li.ProductCode)
                        })
                        .GroupBy(x => x.ProductCode, x => x.AssetEntries)
                        .ToDictionary(g => g.Key, g => g.SelectMany(ae => ae))
                        .Select(item => new CompositeProductCodeLineItem()
                        {
                            ProductCode = item.Key,
                            AssetEntries = item.Value
                        })
                        .OrderBy(li => li.ProductCode.CoreProductCodeName)
                        .ThenBy(li => li.ProductCode.CapacityUnitOfMeasure)
                        .ThenBy(li => li.ProductCode.Capacity);
                });

            // CashOrder and PricingRequired take no data context. Each tag is resolved once
            // against the action alone.
            document.CashOrder = this.GetPopulatedTags(document.CashOrder, action);
            document.PricingRequired = this.GetPopulatedTags(document.PricingRequired, action);
        }

        /// <summary>
        /// A line qualifies only if it has ships and at least one of its AssetEntry items carries a
        /// lot number. Assets of other types are ignored.
        /// </summary>
        private static bool HasUniqueShipsWithLotNumbers(OrderLineItem lineItem)
        {
            if (!lineItem.HasShips)
            {
                return false;
            }

            return lineItem.Assets.OfType<AssetEntry>().Any(ae => ae.HasLotNumber);
        }

        /// <summary>
        /// Context-free lookup, used for plain sections and for section-header tags.
        /// </summary>
        private TemplateTag GetPopulatedTag(TemplateTag tag, BaseDeliveryAction action)
        {
            return this.GetPopulatedTag(tag,
                t => this.tagValueRetriever.GetTagValue(this.templateDetails, t, action));
        }

        /// <summary>
        /// Passes the current data item (an asset, line item, payment and so on) to the retriever
        /// as the context for this tag.
        /// </summary>
        private TemplateTag GetPopulatedTag<T>(TemplateTag tag, BaseDeliveryAction action, T context)
        {
            return this.GetPopulatedTag(tag,
                t => this.tagValueRetriever.GetTagValue(this.templateDetails, t, action, context));
        }

        /// <summary>
        /// Tries each candidate in TagsIncludingFallbacks in order and writes the resolved text
        /// onto it. The first candidate whose text HasValue is returned in the tag's place. For
        /// example, if the primary resolves empty and a fallback resolves to text, the fallback is
        /// what gets printed.
        /// </summary>
        private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
        {
            foreach (var fallbackTag in tag.TagsIncludingFallbacks)
            {
                fallbackTag.TextToPrint = getTextToPrint(fallbackTag);
                if (fallbackTag.TextToPrint.HasValue())
                {
                    return fallbackTag;
                }
            }

            // When no candidate yields text, the original tag is returned, keeping whatever text
            // the attempts wrote to it.
            return tag;
        }

        /// <summary>
        /// Used for sections with no per-item data. A null canProcess means no gate, and only an
        /// explicit false suppresses the section.
        /// </summary>
        private List<TemplateTag> GetPopulatedTags(List<TemplateTag> templateTags, BaseDeliveryAction action,
            Func<bool> canProcess = null)
        {
            var result = new List<TemplateTag>();

            if (templateTags.None() || canProcess?.Invoke() == false)
            {
                return result;
            }

            // Tags are cloned before text is set, so the returned rows are separate objects from
            // the template's tags.
            result.AddRange(
                templateTags.Select(tag => tag.Clone()).Select(clone => this.GetPopulatedTag(clone, action)));

            return result;
        }

        /// <summary>
        /// Repeats the section's non-header tags once per data item, so the section grows with the
        /// data.
        /// </summary>
        private List<TemplateTag> GetPopulatedTags<T>(List<TemplateTag> templateTags, BaseDeliveryAction action,
            Func<IEnumerable<T>> getEnumerableData, Func<bool> canProcess = null)
        {
            var result = new List<TemplateTag>();

            // The data delegate runs here, before the emptiness and gate checks, so its side
            // effects happen even when the section ends up empty. A null result is treated as no
            // data, and the array materialises it once.
            var items = getEnumerableData()?.ToArray() ?? Array.Empty<T>();

            // An empty section results from any of three causes: no template tags, no data items,
            // or a gate returning false.
            if (templateTags.None() || items.None() || canProcess?.Invoke() == false)
            {
                return result;
            }

            // Header tags are emitted once ahead of all item rows, and the other tags repeat per
            // item in template order. For example, with template [Header, Name, Qty] and three
            // items, the output is Header, Name1, Qty1, Name2, Qty2, Name3, Qty3.
            var (sectionHeaderTags, otherTags) =
                templateTags.Partition(tag =>
                    tag.TagType == TemplateTagTypes.SectionHeader || tag.TagType == TemplateTagTypes.SectionHeaderCr);

            result.AddRange(sectionHeaderTags.Select(tag => tag.Clone()).Select(t => this.GetPopulatedTag(t, action)));

            foreach (var item in items)
            {
                var itemLocal = item;
                result.AddRange(otherTags.Select(tag => tag.Clone()).Select(clone =>
                    this.GetPopulatedTag(clone, action, itemLocal)));
            }

            return result;
        }

        /// <summary>
        /// Same header and row layout as the generic overload, with the rows driven by order line
        /// items and filtered by the device's suppression strategy.
        /// </summary>
        private List<TemplateTag> GetPopulatedLineItemTags(List<TemplateTag> templateTags, BaseDeliveryAction action,
            List<OrderLineItem> lineItems)
        {
            var result = new List<TemplateTag>();

            if (templateTags.None() || lineItems.None())
            {
                return result;
            }

            var (sectionHeaderTags, otherTags) =
                templateTags.Partition(tag => tag.TagType == TemplateTagTypes.SectionHeader ||
                                              tag.TagType == TemplateTagTypes.SectionHeaderCr);

            result.AddRange(
                sectionHeaderTags.Select(t => t.Clone()).Select(t => this.GetPopulatedTag(t, action)));

            foreach (var item in lineItems)
            {
                var lineItemLocal = item;

                // Under any strategy other than the two handled here, every line item is printed.
                switch (this.deviceConfig.DeliveryReceiptLineItemSuppressionStrategy)
                {
                    // A line is dropped only when both ship and return counts are zero. With ship
                    // 0 and return 2 it is kept here, but the next strategy drops it.
                    case LineItemSuppressionStrategy.SuppressLineItemIfShipAndReturnCountIsZero:
                        if (lineItemLocal.ActualShipQuantityTotal == decimal.Zero &&
                            lineItemLocal.ActualReturnQuantity == 0)
                        {
                            continue;
                        }

                        break;
                    case LineItemSuppressionStrategy.SuppressLineItemIfShipCountIsZero:
                        if (lineItemLocal.ActualShipQuantityTotal == decimal.Zero)
                        {
                            continue;
                        }

                        break;
                }

                // The line item becomes the context for each of its repeated tags.
                result.AddRange(otherTags.Select(tag => tag.Clone()).Select(clone =>
                    this.GetPopulatedTag(clone, action, lineItemLocal)));
            }

            return result;
        }

        /// <summary>
        /// Every tag in the section is repeated for each order charge. There is no section-header
        /// split here, so headers would repeat per charge too.
        /// </summary>
        private List<TemplateTag> GetPopulatedOrderCharges(List<TemplateTag> orderChargeTags,
            BaseDeliveryAction action)
        {
            var result = new List<TemplateTag>();

            if (orderChargeTags.None())
            {
                return result;
            }

            // Charges are fetched only after confirming the section has tags, unlike the generic
            // overload, which fetches its data first.
            var orderCharges = DeliveryReceiptTemplateTagContextRepository.GetOrderCharges(action);

            if (!orderCharges.Any())
            {
                return result;
            }

            foreach (var orderCharge in orderCharges)
            {
                var orderChargeLocal = orderCharge;
                result.AddRange(orderChargeTags.Select(tag => tag.Clone()).Select(clone =>
                    this.GetPopulatedOrderChargesTag(clone, action, orderChargeLocal)));
            }

            return result;
        }

        /// <summary>
        /// Resolves through GetPopulatedTag, so the fallback rules apply, but the text comes from
        /// the retriever's order-charge lookup with the charge as context.
        /// </summary>
        private TemplateTag GetPopulatedOrderChargesTag(TemplateTag tag, BaseDeliveryAction deliveryAction,
            OrderLineItem orderCharge)
        {
            return this.GetPopulatedTag(tag,
                t => this.tagValueRetriever.GetOrderChargesTagValue(this.templateDetails, t,
                    deliveryAction, orderCharge));
        }
    }
}
