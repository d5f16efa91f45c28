/*
 * Classifies assets for paperless delivery in two stages. An entry with no product code gets it
 * through a ClassifyDeliveryAsset workflow, and nothing else happens in that call. Otherwise the
 * owner flag is resolved first, and then, for a DeliveryAction, the entry is matched to an order
 * line item: first each scanned and each not-scanned asset in a container, then the entry itself.
 * A line is assigned automatically when exactly one candidate fits, and the user picks through a
 * selection workflow when several fit. The wasSecondaryWorkflowShown field carries state between
 * these steps and adds a short pause between back-to-back workflows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services.AssetClassificationStrategies;

public class PaperlessDeliveryAssetClassificationStrategy : IAssetClassificationStrategy
{
	#region Private Fields

	private readonly IAdapter adapter;
	private readonly AssetsEntryOptions assetEntryOptions;
	private readonly IVibrationProvider vibrationProvider;
	private readonly INavigationProvider navigationProvider;
	private readonly DeliveryOwnerFlagResolverService ownerFlagResolverService;
	private readonly DeviceConfig deviceConfig;
	/// <summary>
	/// This is set true after each workflow is shown, whatever its result. The container loops read
	/// it and reset it for each item.
	/// </summary>
	private bool wasSecondaryWorkflowShown;
	private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
	#endregion

	#region Constructor(s)

	public PaperlessDeliveryAssetClassificationStrategy(IAdapter adapter, AssetsEntryOptions assetEntryOptions)
	{
		this.adapter = adapter;
		this.assetEntryOptions = assetEntryOptions;
		this.vibrationProvider = IoC.Resolve<IVibrationProvider>();
		this.navigationProvider = IoC.Resolve<INavigationProvider>();
		this.ownerFlagResolverService = IoC.Resolve<DeliveryOwnerFlagResolverService>();
		this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
		this.orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
	}

	#endregion

	#region Public methods & eventhandlers

	public async Task<ItemEntryResult> ClassifyAsset(AssetEntry assetEntry, Tag tag, string serialNumber, IAction action,
		AssetEntry lastAsset,
		bool returnsOnly = false, IBarcodeScanner? barcodeScanner = null, bool notifyUser = true)
	{
		if (assetEntry.ProductCode == null)
			return  await CollectDeliveryClassificationInfo(assetEntry, tag, lastAsset, returnsOnly, barcodeScanner, notifyUser, action);

		// The owner flag is set before line matching because candidate lines are filtered on
		// OrderItemOwnerFlagId.
		var entryResult = await AssignOwnerFlagToAsset(assetEntry, tag);

		if (action is DeliveryAction deliveryAction)
		{
			// This list is built once and shared by every asset matched in this call.
			var orderLineItems = deliveryAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode).ToList();

			if (assetEntry is ContainerEntry containerEntry)
			{
				// This flag is shared by both loops, so the delay is skipped only before the very
				// first item of the container, not at the switch to not-scanned assets.
				var isFirstIteration = true;
				foreach (var assetInContainer in containerEntry.AssetsInContainer)
				{
					// For example, if item 1 opened a selection workflow, item 2 waits 35 ms
					// before it is processed. If item 1 was matched automatically, item 2 does not
					// wait.
					if (wasSecondaryWorkflowShown && !isFirstIteration)
						await Task.Delay(35);
					wasSecondaryWorkflowShown = false;
					isFirstIteration = false;

					var assetEntryResult =
						 await AssignLineNumber(new ItemEntryResult(assetInContainer), deliveryAction, tag,
							orderLineItems, returnsOnly, notifyUser);

					// The first failure aborts the whole container. Items already updated keep
					// their new values.
					if (assetEntryResult.HasError)
						return new ItemEntryResult(GetFailureToClassifyAssetMessage(tag), false);

					// A workflow result is a different entry object, so its classification fields
					// are copied back onto the container's own asset.
					if (assetEntryResult?.Asset != null)
					{
						assetInContainer.ProductCode = assetEntryResult.Asset.ProductCode;
						assetInContainer.OrderItemOwnerFlagId = assetEntryResult.Asset.OrderItemOwnerFlagId;
						assetInContainer.IsShip = assetEntryResult.Asset.IsShip;
						assetInContainer.LineNumber = assetEntryResult.Asset.LineNumber;
					}
				}

				foreach (var nsAssetInContainer in containerEntry.NotScannedAssetsInContainer)
				{
					if (wasSecondaryWorkflowShown && !isFirstIteration)
						await Task.Delay(35);
					wasSecondaryWorkflowShown = false;
					isFirstIteration = false;

					// The not-scanned overload takes no tag; its failure message does not depend
					// on an entry method.
					var nsAssetEntryResult =
						 await AssignLineNumber(new NSEntryResult(nsAssetInContainer),
							deliveryAction, orderLineItems, returnsOnly, notifyUser);

					if (nsAssetEntryResult.HasError)
						return new ItemEntryResult(GetFailureToClassifyNotScannedAssetMessage(),
							false);

					if (nsAssetEntryResult?.NSAsset != null)
					{
						nsAssetInContainer.ProductCode = nsAssetEntryResult.NSAsset.ProductCode;
						nsAssetInContainer.OrderItemOwnerFlag = nsAssetEntryResult.NSAsset.OrderItemOwnerFlag;
						nsAssetInContainer.IsShip = nsAssetEntryResult.NSAsset.IsShip;
						nsAssetInContainer.LineNumber = nsAssetEntryResult.NSAsset.LineNumber;
					}
				}
			}

			// The container entry itself is matched last, after its contents.
			entryResult =
				 await AssignLineNumber(entryResult, deliveryAction, tag, orderLineItems, returnsOnly, notifyUser);
		}

		return entryResult;
	}

	#endregion

	#region Private methods
	/// <summary>
	/// Only entries whose LineNumber is negative are matched; any other value is returned
	/// untouched. A negative number that finds no candidate line stays negative.
	/// </summary>
	private async Task<ItemEntryResult> AssignLineNumber(ItemEntryResult itemEntryResult, DeliveryAction deliveryAction,
		Tag? tag,
		List<OrderLineItem> orderLineItems, bool returnsOnly, bool notifyUser)
	{
		if (itemEntryResult.Asset == null)
			return itemEntryResult;

		var assetEntry = itemEntryResult.Asset;

		if (assetEntry.LineNumber < 0)
		{
			var bulkLineItems = new List<OrderLineItem>();

			// For bulk tanks the processor returns a pair: the candidate lines and a success flag.
			// A false flag fails the whole classification.
			if (assetEntry.ProductCode?.IsBulkTank == true)
			{
				var processor = new BulkDeliveryAssetEntryProcessor();
				var bulkLineItemsResult = await processor.GetProductCodeFromCustomInfo(adapter, assetEntry,
					AppData.CurrentAction, orderLineItems.ToList());

				if (!bulkLineItemsResult.Item2)
					return new ItemEntryResult(GetFailureToSelectBulkDelivered(assetEntry.Tag), false);

				bulkLineItems = bulkLineItemsResult.Item1;
			}

			List<OrderLineItem> selectableLineItems = new();

			if (bulkLineItems.Any())
			{
				selectableLineItems = bulkLineItems;
			}
			else
			{
				// Because of lifted nullable equality, an asset with no owner flag id matches only
				// lines that have no owner flag.
				selectableLineItems = orderLineItems
					.Where(li => li.ProductCode?.Id == assetEntry.ProductCode?.Id
						&& li.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId)
					.Where(li => IsLineItemSelectable(li, deliveryAction)).ToList();
			}

			// For a return with no direct match, lines for the empty counterpart are tried. For
			// example, a full code whose EmptyProductCodeId is 30 falls back to lines for code 30.
			// These lines are re-read from the action rather than taken from the passed list.
			if (assetEntry.IsReturn && selectableLineItems.None())
				selectableLineItems = deliveryAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode)
					.Where(li => li.ProductCode?.Id == assetEntry.ProductCode?.EmptyProductCodeId
						&& li.OrderItemOwnerFlag?.Id == assetEntry.OrderItemOwnerFlagId
						&& IsLineItemSelectable(li, deliveryAction)).ToList();

			if (selectableLineItems.None())
				return itemEntryResult;

			// With exactly one candidate, it is assigned silently and the same result object is
			// returned.
			if (selectableLineItems.Count == 1)
			{
				assetEntry.LineNumber = selectableLineItems.Single().LineNumber;
				return itemEntryResult;
			}

			if (notifyUser)
			{
				adapter.PlaySound(Sound.ClassificationNeeded);
				vibrationProvider.VibrateSelectionNeeded();
			}

			// Bulk tanks are blocked in the picker only when no bulk lines were found. When the
			// asset has a BulkProductCode, the allowed codes are derived from it instead of from
			// ProductCode.
			var productCode = await navigationProvider.StartSecondaryWorkflow<AssetEntry>(adapter,
				SecondaryWorkflowType.SelectDeliveryLineItem,
				new DeliveryAssetClassificationOptions
				{
					CurrentAsset = assetEntry,
					ProductCodeSearchType = assetEntryOptions.ProductSearchType,
					ReturnsOnly = assetEntry.IsReturn || returnsOnly,
					DisallowBulkTanks = bulkLineItems.None() && assetEntryOptions.DisallowBulkTankClassifications,
					ShowComments = deviceConfig.ShowLineItemCommentsDuringDelivery,
					LimitToProductCodeIds = assetEntry.BulkProductCode != null
						? GetAllowedProductCodeIds(assetEntry.BulkProductCode?.Id, assetEntry.IsReturn || returnsOnly)
						: GetAllowedProductCodeIds(assetEntry.ProductCode?.Id, assetEntry.IsReturn || returnsOnly),
					LimitToOwnerFlagId = assetEntry.OrderItemOwnerFlagId
				});
			wasSecondaryWorkflowShown = true;

			// On success the workflow's entry replaces the original one in the result.
			if (productCode != null)
				return new ItemEntryResult(productCode);

			return new ItemEntryResult(GetFailureToClassifyAssetMessage(tag), false);
		}

		return itemEntryResult;
	}
	/// <summary>
	/// This overload differs from the scanned one in three ways: it has no bulk handling, it
	/// processes LineNumber 0 as well as negatives, and a null owner flag on the asset accepts
	/// lines of any owner.
	/// </summary>
	private async Task<NSEntryResult> AssignLineNumber(NSEntryResult notScannedAssetEntryResult, DeliveryAction deliveryAction, List<OrderLineItem> orderLineItems, bool returnsOnly, bool notifyUser)
	{
		if (notScannedAssetEntryResult.NSAsset == null)
			return notScannedAssetEntryResult;


		var notScannedAsset = notScannedAssetEntryResult.NSAsset;

		if (notScannedAsset.LineNumber > 0)
			return notScannedAssetEntryResult;

		List<OrderLineItem> selectableLineItems = new();
			selectableLineItems = orderLineItems
				.Where(li => li.ProductCode?.Id == notScannedAsset.ProductCode?.Id
					&& (notScannedAsset.OrderItemOwnerFlag == null || li.OrderItemOwnerFlag?.Id == notScannedAsset.OrderItemOwnerFlag?.Id))
				.Where(li => IsLineItemSelectable(li, deliveryAction)).ToList();

		// This is the same empty-counterpart fallback for returns, with the same lenient
		// owner-flag rule.
		if (notScannedAsset.IsReturn && selectableLineItems.None())
			selectableLineItems = deliveryAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode)
				.Where(li => li.ProductCode?.Id == notScannedAsset.ProductCode?.EmptyProductCodeId
					&& (notScannedAsset.OrderItemOwnerFlag == null || li.OrderItemOwnerFlag?.Id == notScannedAsset.OrderItemOwnerFlag?.Id)
					&& IsLineItemSelectable(li, deliveryAction)).ToList();

		if (selectableLineItems.None())
			return notScannedAssetEntryResult;

		if (selectableLineItems.Count == 1)
		{
			notScannedAsset.LineNumber = selectableLineItems.Single().LineNumber;
			return notScannedAssetEntryResult;
		}

		if (notifyUser)
		{
			adapter.PlaySound(Sound.ClassificationNeeded);
			vibrationProvider.VibrateSelectionNeeded();
		}
		var assetResult = await navigationProvider.StartSecondaryWorkflow<NotScannedAssetEntry>(adapter,
				SecondaryWorkflowType.SelectDeliveryLineItemNS,
				new NotScannedAssetClassificationOptions
				{
					CurrentNSAsset = notScannedAsset,
					ProductCodeSearchType = assetEntryOptions.ProductSearchType,
					ReturnsOnly = notScannedAsset.IsReturn || returnsOnly,
					ShowComments = deviceConfig.ShowLineItemCommentsDuringDelivery,
					LimitToProductCodeIds = GetAllowedProductCodeIds(notScannedAsset.ProductCode?.Id, notScannedAsset.IsReturn || returnsOnly),
					LimitToOwnerFlagId= notScannedAsset.OrderItemOwnerFlag?.Id
				});

		// Even a cancelled selection counts as a shown workflow for the container-loop delay.
		wasSecondaryWorkflowShown = true;

		if (assetResult != null)
			return new NSEntryResult(assetResult);

		return new NSEntryResult(GetFailureToClassifyNotScannedAssetMessage(), false);

	}

	/// <summary>
	/// This gives the same scanned-versus-manual message choice used for other classification
	/// failures.
	/// </summary>
	private static String GetFailureToSelectBulkDelivered(Tag? tag) => tag?.EntryMethod == EntryMethod.Scanned
		? LocalizableStrings.FailureToClassifyScanMessage
		: LocalizableStrings.FailureToClassifyManualEntryMessage;

	/// <summary>
	/// Builds the product code ids the picker may offer. A missing or non-positive id gives null.
	/// An empty code gives every full code mapped to it plus itself. A full code with an empty
	/// assigned gives both ids when empty delivery is allowed or the asset is a return; for
	/// example, code 12 with empty 30 gives [12, 30]. In all other cases, including an id the
	/// repository does not find, the result is just [id].
	/// </summary>
	private List<int>? GetAllowedProductCodeIds(int? productCodeId, bool isReturn)
	{
		if (productCodeId.GetValueOrDefault() <= 0)
			return null;

		var productCodeRepository = IoC.Resolve<ProductCodeRepository>();

		var assetProductCode = productCodeRepository.Get(productCodeId.GetValueOrDefault());
		if (assetProductCode != null)
		{
			if (assetProductCode.IsEmpty)
				return
					productCodeRepository.GetFullProductCodesFor(assetProductCode).Select(pc => pc.Id)
						.Concat(new List<int>
						{
							assetProductCode.Id
						}).ToList();

			if ((deviceConfig.AllowDeliveryOfEmptyAssets || isReturn) && assetProductCode.IsFullAndHasEmptyAssigned)
				return new() { assetProductCode.Id, assetProductCode.EmptyProductCodeId.GetValueOrDefault() };
		}

		return new() { productCodeId.GetValueOrDefault() };
	}

	/// <summary>
	/// Rejects bulk-tank lines when bulk classifications are disallowed. Outside branch transfers,
	/// and unless empty delivery is allowed, only lines whose product code is full are accepted.
	/// </summary>
	private bool IsLineItemSelectable(OrderLineItem lineItem, DeliveryAction action)
	{
		if (assetEntryOptions.DisallowBulkTankClassifications && lineItem?.ProductCode?.IsBulkTank == true)
			return false;

		if (!action.IsBranchTransfer && !deviceConfig.AllowDeliveryOfEmptyAssets)
			return lineItem?.ProductCode?.IsFull == true;

		return true;
	}
	private async Task<ItemEntryResult> CollectDeliveryClassificationInfo(AssetEntry assetEntry, Tag tag, AssetEntry lastAsset,
	bool returnsOnly, IBarcodeScanner? barcodeScanner, bool notifyUser, IAction action)
	{
		if (barcodeScanner != null)
			await barcodeScanner.Pause();

		if (notifyUser)
		{
			adapter.PlaySound(Sound.ClassificationNeeded);
			vibrationProvider.VibrateSelectionNeeded();
		}

		OrderItemOwnerFlag? initialOwnerFlag = null;
		// A return temp-tag scan counts as valid only when a temporary tag type was scanned and
		// that type is in the action's list allowed for returns.
		var isValidScanOfReturn = action.TemporaryTypeTagScanned != TemporaryTagType.None && action.TemporaryTagTypesAllowedForReturns.Contains(action.TemporaryTypeTagScanned);
		//if this is a valid scan of a return temp tag, set the default owner flag
		if (isValidScanOfReturn)
		{
			initialOwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
			if (initialOwnerFlag != null)
			{
				// The default owner flag is written onto the asset and also passed to the workflow
				// as its initial selection.
				assetEntry.OrderItemOwnerFlagId = initialOwnerFlag.Id;
				//unless this is a branch transfer, don't flag the asset as a ship
				if (action is not DeliveryAction { IsBranchTransfer: true })
					assetEntry.IsShip = false;
			}
		}
		var productCode = await navigationProvider.StartSecondaryWorkflow<AssetEntry>(adapter,
			SecondaryWorkflowType.ClassifyDeliveryAsset,
			new DeliveryAssetClassificationOptions
			{
				CurrentAsset = assetEntry,
				LastAsset = lastAsset,
				ProductCodeSearchType = assetEntryOptions.ProductSearchType,
				ReturnsOnly = returnsOnly,
				DisallowBulkTanks = assetEntryOptions.DisallowBulkTankClassifications,
				ShowComments = deviceConfig.ShowLineItemCommentsDuringDelivery,
				HasValidReturnTemporaryTagScan = isValidScanOfReturn,
				InitialOwnerFlag = initialOwnerFlag
			});

		// This marks the workflow as shown, as the line-matching paths do after their own
		// workflows.
		wasSecondaryWorkflowShown = true;

		if (productCode == null)
			return new ItemEntryResult(GetFailureToClassifyAssetMessage(tag), false);

		return new ItemEntryResult(productCode);
	}

	private async Task<ItemEntryResult> AssignOwnerFlagToAsset(AssetEntry assetEntry, Tag? tag)
	{
		// A null id from the resolver means no owner flag could be determined, and classification
		// fails.
		var ownerFlagId = await ownerFlagResolverService.GetOwnerFlagId(assetEntry, adapter);

		if (!ownerFlagId.HasValue)
			return new ItemEntryResult(GetFailureToClassifyAssetMessage(tag), false);

		assetEntry.OrderItemOwnerFlagId = ownerFlagId;

		// The flag is copied to every scanned asset in the container; not-scanned assets keep
		// their own flags.
		if (assetEntry is ContainerEntry containerEntry)
			containerEntry.AssetsInContainer.ForEach(asset => asset.OrderItemOwnerFlagId = ownerFlagId);

		return new ItemEntryResult(assetEntry);

	}

	#endregion
	#region Private helper methods

	private static string GetFailureToClassifyAssetMessage(Tag? tag) => tag?.EntryMethod == EntryMethod.Scanned
		? LocalizableStrings.FailureToClassifyScanMessage
		: LocalizableStrings.FailureToClassifyManualEntryMessage;

	/// <summary>
	/// Not-scanned assets have a single failure message with no entry-method variant.
	/// </summary>
	private static string GetFailureToClassifyNotScannedAssetMessage() => LocalizableStrings.FailureToClassifyNSScannedMessage;

	#endregion
}
