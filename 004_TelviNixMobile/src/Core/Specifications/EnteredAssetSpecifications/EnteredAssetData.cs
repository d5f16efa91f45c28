using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;

/// <summary>
/// An asset about to be added to an action, with the assets the action already holds.
/// </summary>
public class EnteredAssetData
{
    public EnteredAssetData(AssetEntry proposedAsset, IEnumerable<AssetEntry> otherAssetsOnAction)
    {
        ProposedAsset = proposedAsset;
        OtherAssetsOnAction = otherAssetsOnAction?.ToList() ?? new List<AssetEntry>();
    }

    public AssetEntry ProposedAsset { get; }

    public List<AssetEntry> OtherAssetsOnAction { get; }
}
