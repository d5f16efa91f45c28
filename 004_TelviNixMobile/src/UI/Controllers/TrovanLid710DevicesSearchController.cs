/*
 * A search controller whose results are Bluetooth LE devices. They come from a data source built
 * with a fixed identifier string and a name filter, and that source reports results to
 * ExecuteSearch. Each device maps to a search item that shows its display name and is keyed by its
 * address.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers;

public class TrovanLid710DevicesSearchController : SearchController<BluetoothLeDevice>
{
	public TrovanLid710DevicesSearchController()
	{
		DataSource = new BluetoothLeDeviceDataSource("11223344-5566-7788-9900-aabbccddeeff", "LID710", ExecuteSearch);
	}

	/// <summary>
	/// NullOr returns a null search item for a null device, as when a scanned item is not a
	/// BluetoothLeDevice.
	/// </summary>
	protected override SearchItem ConvertToSearchItem(BluetoothLeDevice item) => item.NullOr(i => new SearchItem { RawObject = item, DisplayText = item.DisplayName, MId = item.Address });

	public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
	{
		var item = scannedItem.Item as BluetoothLeDevice;
		return ConvertToSearchItem(item);
	}

	/// <summary>
	/// Cast throws if any result is not a BluetoothLeDevice.
	/// </summary>
	public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<BluetoothLeDevice>().Select(ConvertToSearchItem).ToList();

	public override string ScanViewTitle { get; }
	public override ScanItemType ScanItemType { get; }

	/// <summary>
	/// The cast expects DataSource to still be the BluetoothLeDeviceDataSource set in the
	/// constructor.
	/// </summary>
	public override void Cleanup() => DataSource.CastAs<BluetoothLeDeviceDataSource>().Cleanup();
}
