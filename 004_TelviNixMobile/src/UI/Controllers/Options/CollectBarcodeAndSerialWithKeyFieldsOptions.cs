/*
 * Connects a barcode and serial collection screen to its host through getters for the current
 * entry type, serial number and tag, a matching callback for each change, and flags that force a
 * tag scan, allow only a serial number or turn scanning off. The host also supplies the assets
 * already entered and the temporary tag types it accepts.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectBarcodeAndSerialWithKeyFieldsOptions : IControllerOptions
{
    public Action<bool> CanContinue { get; set; }
    public bool CollectSerialNumberOnly { get; set; }
    public List<AssetEntry> CurrentAssets { get; set; }
    public Action<AssetEntryType> EntryTypeUpdated { get; set; }
    public bool DisableScanning { get; set; }
    public Func<AssetEntryType> GetCurrentEntryType { get; set; }
    public Func<string> GetCurrentSerialNumber { get; set; }
    public Func<ScannedItem> GetCurrentTag { get; set; }
    public Func<bool> IsAssetChoiceUnnecessary { get; set; }
    public Func<Boolean> IsKeyFieldEntryUnnecessary { get; set; }
    public bool MustScanTag { get; set; }
    public bool RequireTempTagOnFirstScan { get; set; }
    public List<TemporaryTagType> TemporaryTagTypesAllowed { get; set; }
    public Action<string> SerialNumberUpdated { get; set; }
    public Action<ScannedItem> TagUpdated { get; set; }
    public Func<Task<bool>> ValidateAndLoadPossibleAssetMatches { get; set; }
}
