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
    /// Keeps a user cancellation apart from a failure; error carries the failure message.
    /// </summary>
    Task<(bool assigned, bool cancelled, string error)> AssignFullProductCode(IAdapter adapter, AssetEntry assetEntry, IBarcodeScanner barcodeScanner);
}
