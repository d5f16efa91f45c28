/*
 * Collects lot numbers during delivery for a scanned asset and, when it is a container, for the
 * assets directly inside it. Each asset is prompted for separately, but only when a lot number is
 * required during delivery and none is set yet. Returns and transfers from a related holder are
 * accepted without any prompt.
 */
using ServiceStack;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class SetLotNumberAssetEntryProcessor : IAssetEntryProcessor
{
	private readonly INavigationProvider navigationProvider;

	private readonly IVibrationProvider vibrationProvider;

	public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

	public SetLotNumberAssetEntryProcessor()
	{
		navigationProvider = IoC.Resolve<INavigationProvider>();
		vibrationProvider = IoC.Resolve<IVibrationProvider>();
	}

	public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
	{
		return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
	}

	private async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner barcodeScanner)
	{
		AssetEntry assetEntry = itemEntryResult.Asset;
		// Returns and transfers from a related holder never ask for lot numbers.
		if (assetEntry.IsReturn || assetEntry.IsTransferFromRelatedHolder)
		{
			return true;
		}
		List<AssetEntry> assetsToUpdate = GetAssetsToUpdate(assetEntry);
		// When nothing is missing, the scanner is not paused and no sound is played.
		if (!assetsToUpdate.Any())
		{
			return true;
		}
		if (adapter is IBarcodeScannerAdapter && barcodeScanner != null)
		{
			await barcodeScanner.Pause();
		}
		// Prompts run in list order, and a cancelled prompt stops at that asset and returns false.
		// Assets answered earlier keep their new lot numbers. For example, with three assets
		// missing lot numbers and a cancel on the second, only the first is updated.
		foreach (AssetEntry item in assetsToUpdate)
		{
			adapter.PlaySound(Sound.SelectionNeeded);
			vibrationProvider.VibrateSelectionNeeded();
			string lotNumber = await navigationProvider.ShowModalAsync<string>(adapter, MobileViews.CollectLotNumber);
			if (lotNumber != null)
			{
				// Any non-null answer, including an empty string, counts as collected.
				item.WasLotNumberCollected = true;
				item.LotNumber = lotNumber;
				continue;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Lists the outer asset first and then the container's contents, looking one level deep into
	/// `AssetsInContainer` only. An asset is included only if its lot number is required during
	/// delivery and is null or empty.
	/// </summary>
	private static List<AssetEntry> GetAssetsToUpdate(AssetEntry assetEntry)
	{
		List<AssetEntry> assetsToUpdate = new List<AssetEntry>();
		void AddAssetMissingRequiredLotNumber(AssetEntry asset)
		{
			if (asset.IsLotNumberRequiredDuringDelivery && asset.LotNumber.IsNullOrEmpty())
			{
				assetsToUpdate.Add(asset);
			}
		}
		AddAssetMissingRequiredLotNumber(assetEntry);
		if (assetEntry is ContainerEntry containerEntry)
		{
			foreach (AssetEntry asset in containerEntry.AssetsInContainer)
			{
				AddAssetMissingRequiredLotNumber(asset);
			}
			return assetsToUpdate;
		}
		return assetsToUpdate;
	}
}
