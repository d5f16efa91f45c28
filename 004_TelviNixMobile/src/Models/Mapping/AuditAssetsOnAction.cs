/*
 * Narrows an action's unique and not-scanned entries to one product code and counts what the
 * action found. CreateFor does the filtering, and it drops entries with a null product code
 * because their id never equals the given one. Server assets stay unfiltered so that
 * UniqueSurpriseFindQuantity can count action uniques that no server asset matches.
 */
using System.Linq;

namespace TelviNix.Mobile.Models.Mapping;

public class AuditAssetsOnAction
{
    private AuditAssetsOnAction(
        AssetEntry[] uniqueAssetsOnAction,
        NotScannedAssetEntry[] notScannedAssetsOnAction,
        AuditAssetInfo[] serverAssets)
    {
        Unique = uniqueAssetsOnAction;
        NotScanned = notScannedAssetsOnAction;
        ServerAssets = serverAssets;
    }

    public AssetEntry[] Unique { get; }
    public NotScannedAssetEntry[] NotScanned { get; }
    private AuditAssetInfo[] ServerAssets { get; }

    public int NotScannedFoundQuantity => NotScanned.Sum(a => a.Quantity);
    /// <summary>
    /// Each not-scanned entry adds its Quantity and each unique entry adds one; e.g. quantities 2
    /// and 3 plus four uniques give 9.
    /// </summary>
    public int FoundQuantity => NotScannedFoundQuantity + Unique.Length;
    public int UniqueSurpriseFindQuantity => Unique.Count(ServerAssets.HasNoMatchFor);

    public static AuditAssetsOnAction CreateFor(
        int productCodeId,
        AssetEntry[] uniqueAssetsOnAction,
        NotScannedAssetEntry[] notScannedAssetsOnAction,
        AuditAssetInfo[] serverAssets)
    {
        var actionAssetsOnProductCode = uniqueAssetsOnAction.Where(assetEntry => assetEntry.ProductCode?.Id == productCodeId).ToArray();
        var notScannedActionAssetsOnProductCode = notScannedAssetsOnAction.Where(a => a.ProductCode?.Id == productCodeId).ToArray();
        return new AuditAssetsOnAction(actionAssetsOnProductCode, notScannedActionAssetsOnProductCode, serverAssets);
    }
}
