/*
 * Barcode scanning screen that also accepts simulated scans. The controller pushes the count, the
 * last asset's info, errors and button flags, along with a key-in callback and the AllowKeyIn
 * flag.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface IScanAssetsAdapter : IBarcodeScannerAdapter, ISimulatedScanHandler
{
	string AssetCount { set; }
	string LastAddedAssetInfo { set; }
	string ErrorMessage { set; }
	bool CanShowAssetDetails { set; }
	bool ShowDoneButton { set; }
	bool ShowCancelButton { set; }
	bool AllowKeyIn { set; }
	Func<Task> KeyIn { set; }
    DirectionColor LastAssetColor { set; }
}
