/*
 * Splits the server's audit assets for one product code into not-scanned and unique subsets and
 * derives expected, found, missing and surprise-find figures from them. Instances come only from
 * Create, because the constructor is private. Create fills both subsets through the initializer
 * before any property can read them.
 */
using System.Linq;

namespace TelviNix.Mobile.Models.Mapping;

public class AuditAssetsOnServer
{
    private readonly AuditAssetInfo[] assets;

    private AuditAssetsOnServer(AuditAssetInfo[] assets)
    {
        this.assets = assets;
    }

    private AuditAssetInfo[] NotScanned { get; set; }
    private AuditAssetInfo[] Uniques { get; set; }

    /// <summary>
    /// Counts over every asset passed in, not just the uniques, since the constructor receives
    /// every server asset for the product code.
    /// </summary>
    public int UniqueSurpriseFindQuantity => assets.Count(static a => a.IsSurpriseFindOnServer);
    public AuditAssetInfo[] MissingUniques => Uniques.Where(static a => a.IsMissingOnServer).ToArray();
    /// <summary>
    /// Not-scanned assets add their expected quantity, while each unique adds one only when flagged
    /// expected; e.g. expected quantities 5 and 2 plus three expected uniques give 10.
    /// </summary>
    public int ExpectedQuantity => NotScannedExpectedQuantity + Uniques.Count(static a => a.IsExpected);
    public int FoundQuantity => NotScannedFoundQuantity + Uniques.Count(static a => a.IsFound);
    public int NotScannedExpectedQuantity => NotScanned.Sum(static a => a.ExpectedQuantity);
    public int NotScannedFoundQuantity => NotScanned.Sum(static a => a.FoundQuantity);

    public static AuditAssetsOnServer Create(AuditAssetInfo[] assets)
    {
        var notScannedAssets = assets.Where(static a => a.IsNotScannedAsset).ToArray();
        var uniqueAssets = assets.Where(static a => a.IsUnique).ToArray();

        return new AuditAssetsOnServer(assets)
        {
            NotScanned = notScannedAssets,
            Uniques = uniqueAssets
        };
    }
}
