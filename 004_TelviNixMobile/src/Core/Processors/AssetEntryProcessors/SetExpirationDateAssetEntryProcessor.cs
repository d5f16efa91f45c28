/*
 * Prompts for an asset's expiration date through a modal seeded with the current date. The chosen
 * UTC date is stored on the asset only when the modal reports an update. Dismissing the modal
 * without an update returns false and leaves the date unchanged.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class SetExpirationDateAssetEntryProcessor : IAssetEntryProcessor
{
	private readonly INavigationProvider navigationProvider;

	private readonly IVibrationProvider vibrationProvider;

	public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

	public SetExpirationDateAssetEntryProcessor()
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
		// With no entry there is nothing to edit, so processing continues.
		if (itemEntryResult == null)
		{
			return true;
		}
		// The scanner is paused only for barcode-scanner adapters, so scans are held while the
		// modal is open.
		if (adapter is IBarcodeScannerAdapter && barcodeScanner != null)
		{
			await barcodeScanner.Pause();
		}
		AssetEntry assetEntry = itemEntryResult.Asset;
		adapter.PlaySound(Sound.SelectionNeeded);
		vibrationProvider.VibrateSelectionNeeded();
		ExpirationDateResult expirationDateResult = await navigationProvider.ShowModalAsync<ExpirationDateResult>(adapter, MobileViews.SetExpirationDate, SetExpirationDateOptions.From(assetEntry.ExpDate), null, false);
		// Covers a null result and a `WasUpdated` of false or null alike.
		if (expirationDateResult?.WasUpdated != true)
		{
			return false;
		}
		assetEntry.ExpDate = expirationDateResult.ExpirationDateUtc;
		return true;
	}
}
