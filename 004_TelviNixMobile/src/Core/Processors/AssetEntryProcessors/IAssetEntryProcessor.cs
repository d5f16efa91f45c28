/*
 * Processes an asset entry asynchronously, reporting success, and may override RFID scan
 * acceptance.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public interface IAssetEntryProcessor
{
    Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters);
    RfidScanAcceptance? AcceptRfidScansOverride { get; }
}
