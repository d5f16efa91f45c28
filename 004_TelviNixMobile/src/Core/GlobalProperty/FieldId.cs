using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.GlobalProperty;

/// <summary>
/// Custom asset info type ids that carry an asset-wide meaning.
/// </summary>
public static class FieldId
{
    /// <summary>
    /// The stopped reason; a value here marks the asset as stopped.
    /// </summary>
    public const int AssetInfo4 = CustomAssetInfoTypeIds.StoppedReason;
}
