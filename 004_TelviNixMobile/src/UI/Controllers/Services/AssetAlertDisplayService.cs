using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class AssetAlertDisplayService
{
	private readonly INavigationProvider navigationProvider;
	private readonly IVibrationProvider vibrationProvider;
	private readonly DeviceConfig deviceConfig;

	public AssetAlertDisplayService(INavigationProvider navigationProvider)
	{
		this.navigationProvider = navigationProvider;
		vibrationProvider = IoC.Resolve<IVibrationProvider>();
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	/// <summary>
	/// Displays alerts for a given <see cref="ItemEntryResult"/>.
	/// </summary>
	/// <param name="adapter">Current view page.</param>
	/// <param name="itemEntryResult">Entry result to get alert data from.</param>
	/// <param name="barcodeScanner">Barcode scanner to pause if scanner is still active.</param>
	public async Task ProcessAlerts(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner? barcodeScanner = null)
	{
		// A null result or an asset without alerts shows nothing and leaves the scanner running.
		if (itemEntryResult?.Asset != null && itemEntryResult.Asset.HasAlerts(deviceConfig))
		{
			await ProcessAlerts(adapter, itemEntryResult.Asset.AllAlerts(deviceConfig), barcodeScanner, false);
		}
	}

	/// <summary>
	/// Displays asset alert dialog if there are any alerts.
	/// </summary>
	/// <param name="adapter">Current view page.</param>
	/// <param name="assetAlerts">The list of <see cref="AssetAlert"/> to show alerts for</param>
	/// <param name="barcodeScanner">Barcode scanner to pause if scanner is still active.</param>
	public async Task ProcessAlerts(IAdapter adapter, List<AssetAlert> assetAlerts, IBarcodeScanner? barcodeScanner = null, bool skipParentRefresh = false)
	{
		var alertList = assetAlerts
			.Select(al => new AssetAlertViewModel
			{
				AssetDisplayName = GetAssetDisplayName(al),
				AlertText = al.AlertText
			}).ToList();

		if (alertList.Any())
		{
			// Pauses before the sound and modal so a scan made during the alert cannot start
			// another entry; a null scanner skips both pause and restart.
			if (barcodeScanner != null)
				await barcodeScanner.Pause();

			adapter.PlaySound(Sound.ActionNeeded);
			vibrationProvider.VibrateActionNeeded();
			await navigationProvider.ShowModalAsync(adapter, MobileViews.AssetAlerts, null, alertList, skipParentRefresh);

			// Restarts the scanner only after the modal is awaited, so no new scan can arrive
			// while the alerts are still on screen.
			if (barcodeScanner != null)
				await barcodeScanner.Start();
		}
	}

	public async Task ProcessAlerts(IAdapter adapter, List<AssetSearchResult> assetSearchResults, IBarcodeScanner? barcodeScanner = null)
	{
		// An empty search list returns at once; results that carry no alerts reach the same
		// outcome through the empty check below.
		if (assetSearchResults.None())
		{
			return;
		}

		var alertList = new List<AssetAlertViewModel>();
		foreach (var assetSearchResult in assetSearchResults)
		{
			// Alerts from every result are merged into one list, so several assets share a single
			// modal instead of one modal each.
			var alerts = assetSearchResult.AllAlerts(deviceConfig)
				.Select(al => new AssetAlertViewModel
				{
					AssetDisplayName = GetAssetDisplayName(al),
					AlertText = al.AlertText
				});

			alertList.AddRange(alerts);
		}

		if (alertList.Any())
		{
			if (barcodeScanner != null)
				await barcodeScanner.Pause();

			adapter.PlaySound(Sound.ActionNeeded);
			vibrationProvider.VibrateActionNeeded();
			// Unlike the list overload, the parent refresh is never skipped here.
			await navigationProvider.ShowModalAsync(adapter, MobileViews.AssetAlerts, null, alertList, false);

			if (barcodeScanner != null)
				await barcodeScanner.Start();
		}
	}

	/// <summary>
	/// Falls back to the serial number when the tag has no value, so every alert row still names
	/// its asset.
	/// </summary>
	private static string GetAssetDisplayName(AssetAlert assetAlert) => assetAlert.Tag.ValueOr(assetAlert.SerialNumber);
}
