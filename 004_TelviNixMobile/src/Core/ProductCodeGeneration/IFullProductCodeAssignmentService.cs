using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.ProductCodeGeneration;

/// <summary>
/// Assign a full product code to a asset
/// </summary>
public interface IFullProductCodeAssignmentService
{
    /// <summary>
    /// sendToSupport marks a failure to report to support; message carries the failure message.
    /// </summary>
    Task<(bool success, bool sendToSupport, string message)> AssignFullProductCode(IAdapter adapter, AssetEntry assetEntry, IBarcodeScanner barcodeScanner);
}
