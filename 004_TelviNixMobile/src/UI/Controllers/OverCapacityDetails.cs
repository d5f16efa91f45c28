/*
 * Holds the counts and asset lists for a transfer into a container and derives capacity figures
 * from them; the derived properties are excluded from JSON.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers;

public class OverCapacityDetails
{
    public List<AssetEntry> AssetsTransferredOnThisRecord { get; set; }
    public List<AssetEntry> OverCapacityAssets { get; set; }
    public int MaxCapacity { get; set; }
    public int InitialContainerAssetCount { get; set; }
    public int AssetsBeingTransferredCount { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public int RemainingCapacity
    {
        get => MaxCapacity - InitialContainerAssetCount;
    }

    [Newtonsoft.Json.JsonIgnore]
    public bool IsOverCapacity
    {
        get => AssetsBeingTransferredCount > RemainingCapacity;
    }

    [Newtonsoft.Json.JsonIgnore]
    public int InitialOverCapacityCount
    {
        // Negative when the transfer fits; e.g. max 10, 7 inside, 5 transferred gives remaining 3
        // and over by 2.
        get => AssetsBeingTransferredCount - RemainingCapacity;
    }
}
