/*
 * Bundles the settings that shape an asset entry screen: quantity limits, how keys may be entered,
 * validation and lookup choices, and checks to run on entered assets. Most members are plain
 * settable values; the two derived properties are marked JsonIgnore, so Newtonsoft.Json writes
 * only the stored flags and the derived values are recomputed from them.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class AssetsEntryOptions : IControllerOptions
{
    public AssetEntryMode EntryMode { get; set; }
    /// <summary>
    /// MinEntryQuantity starts at 0 and MaxEntryQuantity, being nullable, starts at null unless a
    /// caller sets them.
    /// </summary>
    public int MinEntryQuantity { get; set; }
    public int? MaxEntryQuantity { get; set; }
    public int WarnQuantity { get; set; }

    public IAssetEntryProcessor AssetEntryProcessor { get; set; }
    public bool ShouldCancelParent { get; set; }

    public bool DisableKeyIn { get; set; }
    /// <summary>
    /// DisableKeyIn overrides the preference: when it is true the result is KeyInMode.None whatever
    /// PreferredKeyInMode holds; otherwise, with defaults, the result is BarcodeAndSerial.
    /// </summary>
    [JsonIgnore] public KeyInMode EffectiveKeyInMode => DisableKeyIn ? KeyInMode.None : PreferredKeyInMode;
    /// <summary>
    /// The initializer also holds after Newtonsoft.Json deserialization when the JSON omits this
    /// property.
    /// </summary>
    public KeyInMode PreferredKeyInMode { get; set; } = KeyInMode.BarcodeAndSerial;

    public ProductSearchTypes ProductSearchType { get; set; }

    public bool CanValidateContainers { get; set; }
    public bool FetchContainerChildren { get; set; }
    public bool ShowEmptyProductCodeIfApplicable { get; set; }
    public bool SuppressCrashRecovery { get; set; }
    public ValidationStrategy ValidationStrategy { get; set; }
    public bool DisallowFullyTrackedProducts { get; set; }
    public AssetQuantityDisplayStrategy AssetQuantityDisplayStrategy { get; set; }
    public bool AllowSecondaryAddNew { get; set; }
    public bool MustHaveProductCode { get; set; }
    public LookupTypes LookupType { get; set; } = LookupTypes.LookupByAction;
    public SimpleScanAssetsOptions SimpleScanAssetsOptions { get; set; } = SimpleScanAssetsOptions.Default;

    public string Title { get; set; }
    public bool CheckForReservedAssets { get; set; }
    public bool CheckForPressureUnderfill { get; set; }
    public bool RequireAssetToBeFound { get; set; }
    public bool DisallowBulkTankClassifications { get; set; }
    public LimitProductCodesStrategy LimitProductCodesStrategy { get; set; }
    public bool ExcludeContainersWhenCountingAssets { get; set; }
    /// <summary>
    /// The inverse of ExcludeContainersWhenCountingAssets, so containers are counted by default
    /// because that bool starts false.
    /// </summary>
    [JsonIgnore] public bool IncludeContainersWhenCountingAssets => !ExcludeContainersWhenCountingAssets;
    public bool SkipAssetAlerts { get; set; }
    public AssetClassificationStrategy AssetClassificationStrategy { get; set; }
    public bool DisableTrackNumRangeValidation { get; set; }
}
