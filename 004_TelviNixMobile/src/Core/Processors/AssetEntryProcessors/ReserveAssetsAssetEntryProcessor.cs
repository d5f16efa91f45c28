/*
 * Decides whether a scanned asset may be reserved for the order of the current reserve-assets
 * action, and returns true to accept it. It first works out which order the asset is already held
 * for, letting reservations edited in the current action override the order stored on the asset.
 * It then asks the user to confirm taking an asset held for a different order. Finally it checks
 * the asset's product code against the order's product codes, and a device setting chooses between
 * a confirmation prompt and a hard refusal. The product-code check is skipped once the first
 * prompt is declined.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class ReserveAssetsAssetEntryProcessor : IAssetEntryProcessor
{
	private readonly DeviceConfig deviceConfig;

	/// <summary>
	/// The `as` cast yields null when the current action is of another type.
	/// </summary>
	private static ReserveAssetsAction CurrentAction => AppData.CurrentAction as ReserveAssetsAction;

	public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

	public ReserveAssetsAssetEntryProcessor()
	{
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
	{
		return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
	}

	public async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner barcodeScanner)
	{
		// Starts from the order number stored on the asset, which is null when the entry has no
		// asset.
		string assetReservedForOrderNumber = itemEntryResult.Asset?.ReservedForOrderNumber;
		// Edited reservations are consulted only when the action holds a modified list and the
		// asset has an id.
		if (CurrentAction.ModifiedTripOrders != null && itemEntryResult.Asset?.AssetId.HasValue == true)
		{
			// The asset can be tied to edited reservations in two ways: its stored order is one of
			// the modified orders, or some modified order lists its id among its reserved assets.
			bool assetReservedForModifiedOrder = CurrentAction.ModifiedTripOrders.Any((ModifiedTripOrder r) => r.OrderNumber == assetReservedForOrderNumber);
			bool assetReservedForSelectedReservations = CurrentAction.ModifiedTripOrders.Any((ModifiedTripOrder r) => r.ReservedAssets.Any((ReservedAssetResult ra) => ra.AssetId == itemEntryResult.Asset.AssetId));
			if (assetReservedForModifiedOrder || assetReservedForSelectedReservations)
			{
				ModifiedTripOrder modifiedTripOrder = CurrentAction.ModifiedTripOrders.FirstOrDefault((ModifiedTripOrder a) => a.ReservedAssets.Select((ReservedAssetResult c) => c.AssetId).ToList().Contains(itemEntryResult.Asset.AssetId.Value));
				// The order that now lists the asset wins. Example: the asset is stored for order
				// A, and A was modified so that it no longer lists the asset; no other order lists
				// it either, so the result is an empty string and the asset is treated as not
				// reserved elsewhere. If order B lists it, B becomes the conflicting order.
				assetReservedForOrderNumber = ((modifiedTripOrder == null) ? string.Empty : modifiedTripOrder.OrderNumber);
			}
		}
		bool canReserve = true;
		// A prompt appears only when an order number was found and it differs from the action's
		// own order.
		if (assetReservedForOrderNumber.HasValue() && assetReservedForOrderNumber != CurrentAction.OrderNumber)
		{
			string message = LocalizableStrings.AssetAlreadyReservedForX0ErrorMessage.FormatUsing(assetReservedForOrderNumber);
			// The user's answer becomes the result, so answering No also prevents the product-code
			// check below.
			canReserve = await adapter.ConfirmAsync(LocalizableStrings.AssetAlreadyReservedErrorTitle, message, LocalizableStrings.Yes, LocalizableStrings.No);
		}
		// Runs only when the asset has a product code that is not among the order's product code
		// ids.
		if (itemEntryResult.Asset?.ProductCode != null && canReserve && itemEntryResult.Asset != null && !CurrentAction.OrderProductCodeIds.Contains(itemEntryResult.Asset.ProductCode.Id))
		{
			// The device setting decides whether a mismatch can be overridden by the user or is
			// always refused.
			if (deviceConfig.AllowReservationsForPCsNotOnOrder)
			{
				string continueMessage = LocalizableStrings.ReserveAssetNoProductCodeMatchMessageContinue.FormatUsing(itemEntryResult.Asset.ProductCode.Name);
				canReserve = await adapter.ConfirmAsync(LocalizableStrings.ReserveAssetNoProductCodeMatchTitle, continueMessage, LocalizableStrings.Yes, LocalizableStrings.No);
			}
			else
			{
				string errorMessage = LocalizableStrings.ReserveAssetNoProductCodeMatchMessage.FormatUsing(itemEntryResult.Asset.ProductCode.Name);
				await adapter.ShowErrorMessageAsync(errorMessage, LocalizableStrings.ReserveAssetNoProductCodeMatchTitle);
				// The error has already been shown, so the scan is rejected without asking
				// anything.
				canReserve = false;
			}
		}
		return canReserve;
	}
}
