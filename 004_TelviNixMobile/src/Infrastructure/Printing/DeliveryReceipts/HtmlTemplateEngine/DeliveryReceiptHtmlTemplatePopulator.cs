/*
 * Fills an HTML delivery receipt template for a delivery action, supplying the hooks that
 * BaseHtmlTemplatePopulator calls. SetupPopulatorSpecificDetails builds the shared
 * TemplateDetails, which the repeating-section lookups and the tag value calls both read, along
 * with currentAction. For each repeating parent tag, TryPopulateWithContext picks the matching
 * collection from DeliveryReceiptTemplateTagContextRepository or from the action and hands it to
 * the base class. Single tags go through DeliveryReceiptTagValueRetriever.
 * ProcessActionSpecificTags keeps either the branch-transfer or the customer-delivery sections,
 * depending on the action.
 */
using System.Text.RegularExpressions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.HtmlTemplateEngine;

public class DeliveryReceiptHtmlTemplatePopulator : BaseHtmlTemplatePopulator
{
	private BaseDeliveryAction currentAction;

	private DeviceConfig deviceConfig;

	private readonly DeliveryReceiptTagValueRetriever tagValueRetriever;

	private TemplateDetails templateDetails;

	/// <summary>
	/// Section names whose content is kept only for a branch transfer or only for a customer
	/// delivery. ProcessActionSpecificTags unwraps one kind and deletes the other.
	/// </summary>
	private const string BranchTransferTagName = "BranchTransferOnly";

	private const string CustDeliveryTagName = "CustomerDeliveryOnly";

	protected override void SetupPopulatorSpecificDetails(Dictionary<HtmlTemplateTag, List<string>> tagMapping)
	{
		// The receipt counts as having bulk deliveries only if the template itself contains a
		// BulkDeliveries tag. That flag is then passed to the asset lookups below.
		var hasBulkDeliveries = tagMapping.Keys.Any(key => key.TagType == TemplateTagTypes.BulkDeliveries);
		// Every later lookup in this class reads templateDetails, so those calls depend on this
		// having run for the current action.
		templateDetails = TemplateDetails.For(currentAction, new HtmlAssetFormatter(), hasBulkDeliveries);
	}

	protected override bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>> tagMapping, ITemplateTag parentTag, string itemTemplate, out string populatedItemTemplateInternal)
	{
		populatedItemTemplateInternal = string.Empty;

		switch (parentTag.TagType)
		{
			case TemplateTagTypes.Items:
			case TemplateTagTypes.AssetItems:
			case TemplateTagTypes.HardGoodItems:
			case TemplateTagTypes.ServiceItems:
				return TryPopulateWithContextInternal(tagMapping, GetLineItemsForTag(parentTag), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.DeliveredAssetsByProductCode:
			case TemplateTagTypes.ReturnedAssetsByProductCode:
				// When the paperless delivery feature is off, grouped-by-product-code sections are
				// not populated and false is returned.
				if (!deviceConfig.IsPaperlessDeliveryFeatureEnabled)
				{
					return false;
				}
				// The delivered grouping takes shipped assets; the returned grouping takes the others.
				var isDelivered = parentTag.TagType == TemplateTagTypes.DeliveredAssetsByProductCode;
				int? lineItemOwnerFlagId = default(int?);
				// Only an AssetsByProductCodeTag carries an owner flag id. Other tags pass null.
				if (parentTag is AssetsByProductCodeTag assetsByProductCodeTag)
				{
					lineItemOwnerFlagId = assetsByProductCodeTag.LineItemOwnerFlagId;
				}
				return TryPopulateWithContextInternal(tagMapping, DeliveryReceiptTemplateTagContextRepository.GetAssetsGroupedByProductCode(currentAction, isDelivered, templateDetails.HasBulkDeliveriesTag, lineItemOwnerFlagId), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.OrderCharges:
				return TryPopulateWithContextInternal(tagMapping, DeliveryReceiptTemplateTagContextRepository.GetOrderCharges(currentAction), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.DeliveredAssets:
			case TemplateTagTypes.ReturnedAssets:
			case TemplateTagTypes.DeliveredNotScannedAssets:
			case TemplateTagTypes.ReturnedNotScannedAssets:
				// The two flags split the four tag types. DeliveredAssets gives delivered true and
				// scanned true, and DeliveredNotScannedAssets gives true and false. ReturnedAssets
				// gives false and true, and ReturnedNotScannedAssets gives false and false.
				var includeDeliveredAssets = parentTag.TagType == TemplateTagTypes.DeliveredAssets || parentTag.TagType == TemplateTagTypes.DeliveredNotScannedAssets;
				var filterToScanned = parentTag.TagType == TemplateTagTypes.DeliveredAssets || parentTag.TagType == TemplateTagTypes.ReturnedAssets;
				return TryPopulateWithContextInternal(tagMapping, DeliveryReceiptTemplateTagContextRepository.GetAssets(currentAction, includeDeliveredAssets, filterToScanned, templateDetails.HasBulkDeliveriesTag), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.NotScannedsByTypeSummary:
				return TryPopulateWithContextInternal(tagMapping, DeliveryReceiptTemplateTagContextRepository.GetNsByAssetTypeGroup(currentAction), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.DeliveredHardGoodsByProductCode:
				// When the action has no hard goods collection, the null-conditional ToList passes
				// null to the base. The same holds for bulk deliveries and payments below.
				return TryPopulateWithContextInternal(tagMapping, currentAction.HardGoods?.ToList(), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.BulkDeliveries:
				return TryPopulateWithContextInternal(tagMapping, currentAction.BulkDeliveryEntries?.ToList(), itemTemplate, out populatedItemTemplateInternal);

			case TemplateTagTypes.Payments:
				// Payments exist only on a DeliveryAction, so any other BaseDeliveryAction passes
				// a null list.
				var action = currentAction as DeliveryAction;
				return TryPopulateWithContextInternal(tagMapping, action?.Payments?.ToList(), itemTemplate, out populatedItemTemplateInternal);

			default:
				return false;
		}
	}

	protected override string GetTagValue(ITemplateTag templateTag)
	{
		// Both overloads add the shared templateDetails and currentAction, so the retriever sees
		// the same state as the section lookups.
		return tagValueRetriever.GetTagValue(templateDetails, templateTag, currentAction);
	}

	protected override string GetTagValue<T>(ITemplateTag templateTag, T data)
	{
		return tagValueRetriever.GetTagValue<T>(templateDetails, templateTag, currentAction, data);
	}

	protected override string ProcessActionSpecificTags(string workingTemplate)
	{
		// Deletes only the valid section's opening and closing marker strings, which keeps its
		// content. Then it removes each invalid section from its opening marker up to its closing
		// marker.
		void Process(string validTag, string invalidTag)
		{
			workingTemplate = workingTemplate.Replace(GetOpeningTagString(validTag), string.Empty);
			workingTemplate = workingTemplate.Replace(GetClosingTagString(validTag), string.Empty);

			// The opening marker string is used as a regular expression pattern. Matches come from
			// the template as it stood before this loop, while each removal works on the updated
			// text.
			foreach (Match m in System.Text.RegularExpressions.Regex.Matches(workingTemplate, GetOpeningTagString(invalidTag)))
			{
				workingTemplate = workingTemplate.RemoveBetween(m.Value, GetClosingTagString(invalidTag), true, false);
			}
		}

		// On a branch transfer, for example, text inside BranchTransferOnly stays without its
		// markers and every CustomerDeliveryOnly block is cut out. For any other action the roles
		// swap.
		if (currentAction.IsBranchTransfer)
		{
			Process(BranchTransferTagName, CustDeliveryTagName);

		}
		else
		{
			Process(CustDeliveryTagName, BranchTransferTagName);
		}

		return workingTemplate;
	}

	private List<OrderLineItem> GetLineItemsForTag(ITemplateTag tag)
	{
		// Tag types other than the four below leave the result null.
		List<OrderLineItem> lineItemsForTag = null;
		if (tag.TagType == TemplateTagTypes.Items)
		{
			// Every branch asks for both shipped and returned lines; the branches differ only in
			// the line item kind.
			lineItemsForTag = DeliveryReceiptTemplateTagContextRepository.GetLineItems(currentAction, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.All, DeliveryDirection.ShipAndReturn);
		}
		else if (tag.TagType == TemplateTagTypes.AssetItems)
		{
			lineItemsForTag = DeliveryReceiptTemplateTagContextRepository.GetLineItems(currentAction, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.AssetLineItems, DeliveryDirection.ShipAndReturn);
		}
		else if (tag.TagType == TemplateTagTypes.HardGoodItems)
		{
			lineItemsForTag = DeliveryReceiptTemplateTagContextRepository.GetLineItems(currentAction, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.HardGoodLineItems, DeliveryDirection.ShipAndReturn);
		}
		else if (tag.TagType == TemplateTagTypes.ServiceItems)
		{
			lineItemsForTag = DeliveryReceiptTemplateTagContextRepository.GetLineItems(currentAction, DeliveryReceiptTemplateTagContextRepository.LineItemTypes.ServiceLineItems, DeliveryDirection.ShipAndReturn);
		}

		return lineItemsForTag;
	}
}
