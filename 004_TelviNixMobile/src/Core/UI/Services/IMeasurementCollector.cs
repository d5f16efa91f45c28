using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.UI.Services;

/// <summary>
/// Gathers measurements for a single asset. The Task result reports whether collection finished, so
/// callers must check it before saving anything.
/// </summary>
public interface IMeasurementCollector
{
    /// <summary>
    /// Collect one or more measurements
    /// </summary>
    /// <param name="adapter">Current adapter</param>
    /// <param name="asset">Asset to collect measurements for.</param>
    /// <param name="barcodeScanner">Scanner to use</param>
    /// <param name="fillByMethod">Optional fill method to apply to any collected measurements</param>
    Task<bool> CollectAsync(IAdapter adapter, AssetEntry asset, IBarcodeScanner barcodeScanner, string fillByMethod);
}
