/*
 * Camera barcode scanner modal with torch and zoom controls, scan-view hooks and reservation of
 * the scanner.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBarcodeScannerAdapter : IModalAdapter, ISimulatedScanHandler
{
    bool ShowTorchButton { set; }
    bool IsTorchActive { set; }
    Action ActivateTorch { set; }
    Action SetBarcodeScanHook { get; set; }
    void ConfigureScanViewHook();
    void SetCameraMaxZoomTo(int maxZoom);
    Action<float> ZoomChange { set; }
    /// <summary>
    /// Reserving the scanner goes through this getter and releasing it through ReleaseScanner, so
    /// the two are used as a pair.
    /// </summary>
    bool TryReserveScanner { get; }
    void ReleaseScanner();
}
