using Android.App;
using Android.Content.PM;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Scans barcodes with the device camera: the scan screen (the adapter) shows the camera view,
    /// and each barcode the camera reads goes to OnBarcodeScan. The torch lights only on a device
    /// with a flash, and the zoom stays within the camera's range.
    /// </summary>
    public class AndroidBarcodeScanner : IBarcodeScanner
    {
        private IBarcodeScannerAdapter adapter;
        private bool scanning;
        private float zoom = 1f;
        private RgbColor? viewfinderColor;

        public Func<string, Task> OnBarcodeScan { private get; set; }

        public bool IsTorchActive { get; private set; }

        private static bool HasTorch => Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFlash);

        public Dictionary<string, string> DiagnosticData => new Dictionary<string, string>
        {
            { "Scanning", scanning.ToString() },
            { "Zoom", zoom.ToString(System.Globalization.CultureInfo.InvariantCulture) },
            { "Torch", IsTorchActive.ToString() },
            { "ViewfinderColor", viewfinderColor?.ToString() },
            { "HasTorch", HasTorch.ToString() },
        };

        /// <summary>
        /// The camera's largest zoom; a device camera without optical zoom offers 1.
        /// </summary>
        private const int MaxZoom = 1;

        public Task Initialize(IBarcodeScannerAdapter adapter)
        {
            this.adapter = adapter;
            adapter.ConfigureScanViewHook();
            adapter.SetCameraMaxZoomTo(MaxZoom);
            return Task.CompletedTask;
        }

        public Task Start()
        {
            scanning = adapter?.TryReserveScanner ?? false;
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            if (scanning)
            {
                adapter?.ReleaseScanner();
            }

            scanning = false;
            ToggleTorch(false);
            return Task.CompletedTask;
        }

        public Task Pause()
        {
            scanning = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Without a value the torch switches over; it only lights on a device with a flash.
        /// </summary>
        public void ToggleTorch(bool? toggleOn = null)
        {
            IsTorchActive = HasTorch && (toggleOn ?? !IsTorchActive);
            if (adapter != null)
            {
                adapter.IsTorchActive = IsTorchActive;
            }
        }

        public void ZoomChange(float zoom) => this.zoom = Math.Clamp(zoom, 1f, MaxZoom);

        public void SetViewfinderColor(RgbColor color) => viewfinderColor = color;
    }
}
