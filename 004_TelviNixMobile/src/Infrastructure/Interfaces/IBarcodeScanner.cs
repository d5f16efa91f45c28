/*
 * Controls a barcode scanner bound to an adapter by Initialize, with Start, Pause and Stop for
 * scanning. Each scanned string goes to the write-only OnBarcodeScan callback, and the torch, zoom
 * and viewfinder colour can be set, with diagnostic data readable as string pairs.
 */
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IBarcodeScanner
{
    Func<string, Task> OnBarcodeScan { set; }
    Task Initialize(IBarcodeScannerAdapter adapter);
    Task Start();
    Task Stop();
    Task Pause();
    void ToggleTorch(bool? toggleOn = null);
    void ZoomChange(float zoom);
    void SetViewfinderColor(RgbColor color);
    bool IsTorchActive { get; }
    Dictionary<string, string> DiagnosticData { get; }
}
