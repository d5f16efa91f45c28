/*
 * Fills an HTML delivery-receipt template for a delivery action. TryPopulateWithContext maps a
 * repeating parent tag's type to a list of items, such as line items, assets, grouped assets,
 * charges, hard goods, bulk entries or payments, and renders the item template with that list
 * through TryPopulateWithContextInternal. It returns false for tag types it does not handle.
 * ProcessActionSpecificTags keeps either the branch-transfer-only or the customer-delivery-only
 * blocks of the template, depending on the action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class DeliveryActionHtmlTemplatePopulator : BaseHtmlTemplatePopulator<BaseDeliveryAction>
    {
        private readonly BaseDeliveryAction action;
        private readonly DeviceConfig deviceConfig;

        /// <summary>
        /// Marker names for template blocks meant only for branch transfers or only for customer
        /// deliveries; ProcessActionSpecificTags keeps one kind and handles the other as invalid.
        /// </summary>
        private const string BranchTransferTagName = "BranchTransferOnly";
        private const string CustDeliveryTagName = "CustomerDeliveryOnly";

        /// <summary>
        /// A new context repository is made for each populator, and the action goes both to the
        /// base class and to the field the tag handlers here read.
        /// </summary>
        public DeliveryActionHtmlTemplatePopulator(
            string template,
            BaseDeliveryAction action,
            DeviceConfig deviceConfig,
            DeliveryReceiptTagValueRetriever tagValueRetriever) :
                base(
                    template,
                    new DeliveryReceiptTemplateTagContextRepository(),
                    tagValueRetriever,
                    action)
        {
            this.action = action;
            this.deviceConfig = deviceConfig;
        }

        protected override bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>> tagMapping, ITemplateTag parentTag, string itemTemplate, out string populatedItemTemplateInternal)
        {
            // Assigned first so the out value is set on every path, including each return of
            // false.
            populatedItemTemplateInternal = string.Empty;

            switch (parentTag.TagType)
            {
                case TemplateTagTypes.Items:
                case TemplateTagTypes.AssetItems:
                case TemplateTagTypes.HardGoodItems:
                case TemplateTagTypes.ServiceItems:
                    // The four item tags differ only in the line-item type they request; all of
                    // them ask for both ship and return directions.
                    var lineItems = GetLineItemsForTag(parentTag);
                    return TryPopulateWithContextInternal(tagMapping, lineItems, itemTemplate, out populatedItemTemplateInternal);

                case TemplateTagTypes.DeliveredAssetsByProductCode:
                case TemplateTagTypes.ReturnedAssetsByProductCode:
                    
                    // With the paperless delivery feature off, neither product-code tag is filled
                    // here and false is returned.
                    if (!deviceConfig.IsPaperlessDeliveryFeatureEnabled)
                    {
                        return false;
                    }
                    var isDelivered = parentTag.TagType == TemplateTagTypes.DeliveredAssetsByProductCode;

                    // Only an AssetsByProductCodeTag carries an owner flag id; any other tag of
                    // these two types passes null to the repository.
                    int? assetsByProductCodeLineItemOwnerFlagId = null;
                    if (parentTag is AssetsByProductCodeTag assetsByProductCode)
                    {
                        assetsByProductCodeLineItemOwnerFlagId = assetsByProductCode.LineItemOwnerFlagId;
                    }

                    // isDelivered chooses delivered or returned assets, and the third argument is
                    // always passed as false here.
                    var assetsGroupedByProductCode = DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(
                        action,
                        isDelivered,
                        false,
                        assetsByProductCodeLineItemOwnerFlagId);

                    return TryPopulateWithContextInternal(
                        tagMapping,
                        assetsGroupedByProductCode,
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.OrderCharges:
                    var orderCharges = DeliveryReceiptTemplateTagContextRepository.GetOrderCharges(action);

                    return TryPopulateWithContextInternal(
                        tagMapping,
                        orderCharges,
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.DeliveredAssets:
                case TemplateTagTypes.ReturnedAssets:
                case TemplateTagTypes.DeliveredNotScannedAssets:
                case TemplateTagTypes.ReturnedNotScannedAssets:

                    // The Delivered tags take shipped assets and the Returned tags the others; the
                    // NotScanned tags take not-scanned assets and the plain tags scanned ones.
                    var includeDelivered = parentTag.TagType == TemplateTagTypes.DeliveredAssets ||
                        parentTag.TagType == TemplateTagTypes.DeliveredNotScannedAssets;

                    var isScanned = parentTag.TagType == TemplateTagTypes.DeliveredAssets ||
                        parentTag.TagType == TemplateTagTypes.ReturnedAssets;

                    // Traced example: ReturnedNotScannedAssets gives includeDelivered false and
                    // isScanned false, while DeliveredAssets gives true for both.
                    var assets = DeliveryReceiptTemplateTagContextRepository.GetAssets(
                        action, 
                        includeDelivered,
                        isScanned, 
                        false);

                    return TryPopulateWithContextInternal(
                        tagMapping,
                        assets,
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.NotScannedsByTypeSummary:
                    var notScannedsGroupedByAssetType = DeliveryReceiptTemplateTagContextRepository.GetNsByAssetTypeGroup(
                        action);

                    return TryPopulateWithContextInternal(
                        tagMapping,
                        notScannedsGroupedByAssetType,
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.DeliveredHardGoodsByProductCode:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        action.HardGoods?.ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.BulkDeliveries:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        action.BulkDeliveryEntries?.ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);

                case TemplateTagTypes.Payments:
                    return TryPopulateWithContextInternal(
                        tagMapping,
                        (action as DeliveryAction)?.Payments?.ToList(),
                        itemTemplate,
                        out populatedItemTemplateInternal);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null for any tag type other than the four item types; TryPopulateWithContext
        /// calls it only for those four.
        /// </summary>
        List<OrderLineItem> GetLineItemsForTag(ITemplateTag tag)
        {
            List<OrderLineItem> result = null;

            if (tag.TagType == TemplateTagTypes.Items)
            {
                result = DeliveryReceiptTemplateTagContextRepository
                    .GetLineItems(
                        action,
                        DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All,
                        DeliveryDirection.ShipAndReturn);
            }
            else if (tag.TagType == TemplateTagTypes.AssetItems)
            {
                result = DeliveryReceiptTemplateTagContextRepository
                    .GetLineItems(
                        action,
                        DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems,
                        DeliveryDirection.ShipAndReturn);
            }
            else if (tag.TagType == TemplateTagTypes.HardGoodItems)
            {
                result = DeliveryReceiptTemplateTagContextRepository
                    .GetLineItems(
                        action,
                        DeliveryReceiptTemplateTagContextRepository.LineItemTypes.HardGoodLineItems,
                        DeliveryDirection.ShipAndReturn);
            }
            else if (tag.TagType == TemplateTagTypes.ServiceItems)
            {
                result = DeliveryReceiptTemplateTagContextRepository
                    .GetLineItems(
                        action,
                        DeliveryReceiptTemplateTagContextRepository.LineItemTypes.ServiceLineItems,
                        DeliveryDirection.ShipAndReturn);
            }

            return result;
        }

        protected override string ProcessActionSpecificTags(string workingTemplate)
        {
            // Works on the captured workingTemplate, so every replacement made here is visible to
            // the return below.
            void process(string validTag, string invalidTag)
            {
                // The valid kind loses only its opening and closing markers, so the content
                // between them stays in the template.
                workingTemplate = workingTemplate.Replace(GetOpeningTagString(validTag), string.Empty);
                workingTemplate = workingTemplate.Replace(GetClosingTagString(validTag), string.Empty);
                // Regex.Matches reads the opening marker as a pattern and matches against the
                // template as it stood when the call was made. Each match's text is passed to
                // RemoveBetween with the invalid kind's closing marker.
                foreach (Match match in Regex.Matches(workingTemplate, GetOpeningTagString(invalidTag)))
                {
                    workingTemplate = workingTemplate.RemoveBetween(match.Value, GetClosingTagString(invalidTag));
                }
            }

            // IsBranchTransfer alone decides which kind is kept: for example, a branch transfer
            // keeps BranchTransferOnly content and hands CustomerDeliveryOnly blocks to
            // RemoveBetween.
            if (action.IsBranchTransfer)
            {
                process(BranchTransferTagName, CustDeliveryTagName);
            }
            else
            {
                process(CustDeliveryTagName, BranchTransferTagName);
            }

            return workingTemplate;
        }
    }
}
