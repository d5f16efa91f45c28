/*
 * Item scanning screen, for real or simulated scans, that shows instructions, an error and the
 * last scanned value.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IScanItemsAdapter : IBarcodeScannerAdapter, ISimulatedScanHandler
{
	string Instructions { set; }
	string ErrorMessage { set; }
	string LastScannedValue { set; }
}
