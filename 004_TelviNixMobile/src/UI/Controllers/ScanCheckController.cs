/*
 * Runs a modal for checking barcode scans. It accepts hardware barcode scans, never RFID scans,
 * and shows the last value scanned. The first non-empty hardware scan records that the device has
 * a barcode hardware scanner and sets hardware as the preferred scan method. Scan opens the
 * scan-items modal for any item type, and Done dismisses this modal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	public class ScanCheckController : BaseModalController<IScanCheckAdapter, ScanCheckController>
	{
		private readonly INavigationProvider navigationProvider;
		private readonly IPreferencesManager preferencesManager;

		public ScanCheckController(IScanCheckAdapter adapter) : base(adapter)
		{
			navigationProvider = IoC.Resolve<INavigationProvider>();
			preferencesManager = IoC.Resolve<IPreferencesManager>();
		}

		protected override async Task InitializeAsync()
		{
			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Always;
			Adapter.AcceptRfidScans = RfidScanAcceptance.Never;
			await base.InitializeAsync();

			Adapter.ViewTitle = LocalizableStrings.ViewTitleBarcodeScanCheck;
			Adapter.Scan = Scan;
			Adapter.Done = Done;

			Adapter.ScannedValue = null;
		}

		private void Done()
		{
			Adapter.CancelAndDismiss();
		}

		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			Adapter.ScannedValue = value;
			NotifyUser(true);

			// Only a non-empty value sets the flag, and only while it is still false, so later
			// scans skip the write.
			if (value.HasValue() && !preferencesManager.HasBarcodeHardwareScanner)
			{
				await preferencesManager.SetHasBarcodeHardwareScannerAsync(true);
				preferencesManager.PreferredScanMethod = "hardware";
			}
			// This runs on every scan, not just the first: when both scanner types are GenericHid,
			// the RFID type is reset to None.
			if (preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.GenericHid && preferencesManager.BarcodeHardwareScannerType == BarcodeHardwareScannerType.GenericHid)
			{
				preferencesManager.RfidHardwareScannerType = RfidHardwareScannerType.None;
			}

			await Task.FromResult(true);
		}

		private async Task Scan()
		{
			// The returned list of scanned items is not used here.
			await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, new ScanItemsOptions
			{
				ItemType = Core.Specifications.ScanItemType.Any,
				Title = LocalizableStrings.ViewTitleScanTag,
			});
		}
	}
}
