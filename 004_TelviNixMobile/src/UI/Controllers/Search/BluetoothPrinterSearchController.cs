/*
 * Presents Bluetooth printers in the search screen, with the data source resolved from the IoC
 * container and the scan title and printer scan type fixed in the constructor. Scanned tags and
 * discovered devices both end in the protected converter. It keys each row by the formatted
 * address, so the MId and the secondary line show the same string.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class BluetoothPrinterSearchController : SearchController<BluetoothDeviceInfo>
	{
		public BluetoothPrinterSearchController()
		{
			DataSource = IoC.Resolve<BluetoothPrinterSearchDataSource>();
			// These get-only overrides can be assigned only in the constructor, so the title and
			// scan type stay fixed for the controller's lifetime.
			ScanViewTitle = LocalizableStrings.ViewTitleScanPrinter;
			ScanItemType = ScanItemType.Printer;
		}

		public override string ScanViewTitle { get; }

		public override ScanItemType ScanItemType { get; }

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<BluetoothDeviceInfo>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			// The address is taken from the tag first because a scan may carry no device object.
			// In that case a placeholder device is built from the scanned-device name and this
			// address.
			var address = scannedItem.Tag.Value.ToBluetoothAddressFormat();

			var device = scannedItem.Item as BluetoothDeviceInfo ??
						 new BluetoothDeviceInfo(LocalizableStrings.ScannedDeviceName, address);

			return ConvertToSearchItem(device);
		}

		protected override SearchItem ConvertToSearchItem(BluetoothDeviceInfo device)
		{
			if (device == null)
				return null;

			var address = device.Address.ToBluetoothAddressFormat();

			return new SearchItem() 
			{ 
				MId = address,
				DisplayText = device.Name ?? LocalizableStrings.UnnamedDevice,
				SecondaryText = new List<string> { address },
				RawObject = device
			};
		}
	}
}
