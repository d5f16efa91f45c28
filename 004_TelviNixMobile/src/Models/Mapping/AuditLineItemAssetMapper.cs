/*
 * Builds the per-asset rows for one product code of an audit action by combining the server's
 * audit assets with the action's local entries. Each server unique becomes a row, marked found on
 * the action when a local entry matches it. Local uniques that match no server unique become rows
 * that are found but not expected. The array always ends with one not-scanned row that totals
 * expected and found quantities, even when all of them are zero.
 */
using System.Linq;
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.Mapping;

public class AuditLineItemAssetMapper
{
    public static IAuditLineItemAsset[] MapAll(IAuditAction action, int productCodeId)
    {
        // A missing AuditStatusInfo gives an empty sequence, so rows then come only from the
        // action's own entries.
        IEnumerable<AuditAssetInfo> serverAssets = action
                                            .AuditStatusInfo
                                            ?.AllAuditAssets
                                            .Where(caai => caai.ProductCode?.Id == productCodeId)
                                        ?? Enumerable.Empty<AuditAssetInfo>();
        AuditAssetInfo[] auditAssetsForProductCode = serverAssets.ToArray();
        AssetEntry[] actionAssets = action.Assets.Where(ae => ae.ProductCode?.Id == productCodeId).ToArray();
        NotScannedAssetEntry[] actionNotScannedAssets =
            action.NotScannedAssets.Where(nsa => nsa.ProductCode?.Id == productCodeId).ToArray();

        var uniqueExpectedAssets = auditAssetsForProductCode.Where(a => a.IsUnique).ToArray();

        List<IAuditLineItemAsset> results = new();
        results.AddRange(uniqueExpectedAssets.Select(caai => MapExpectedAsset(caai, actionAssets)));
        // Entries that match a server unique already appear through MapExpectedAsset, so skipping
        // them here keeps one asset from producing two rows.
        var assetAssetsFromAction = actionAssets.Where(ae => uniqueExpectedAssets.None(a => a.Matches(ae)));
        results.AddRange(assetAssetsFromAction.Select(MapActionOnlyUniqueAsset));

        var notScannedAssetsOnServer = auditAssetsForProductCode.Where(a => a.IsNotScannedAsset).ToArray();
        var expectedQuantity = notScannedAssetsOnServer.Sum(a => a.ExpectedQuantity);
        var foundQuantity = notScannedAssetsOnServer.Sum(a => a.FoundQuantity);
        var quantityFoundOnAction = actionNotScannedAssets.Sum(nsa => nsa.Quantity);

        var notScannedResult = new AuditLineItemNotScannedAsset
        {
            ExpectedQuantity = expectedQuantity,
            QuantityFoundOnServer = foundQuantity,
            QuantityFoundOnAction = quantityFoundOnAction
        };

        results.Add(notScannedResult);

        return results.ToArray();
    }

    private static AuditLineItemUniqueAsset MapExpectedAsset(
        AuditAssetInfo serverAsset,
        IEnumerable<AssetEntry> actionAssets)
    {
        // A server-side found state wins; action entries are consulted only for assets the server
        // has not found.
        if (serverAsset.IsFound)
        {
            return serverAsset.ToLineItemUniqueAsset();
        }

        var isFoundOnAction = actionAssets.FirstOrDefault(ae => ae.Matches(serverAsset.AssetId,
            serverAsset.TrackNum,
            serverAsset.CrossRef)) != null;

        return isFoundOnAction
            ? serverAsset.ToLineItemUniqueAssetFoundOnAction()
            : serverAsset.ToLineItemUniqueAsset();
    }

    /// <summary>
    /// CrossRef is taken from the serial number, and TrackNum is the entry's tag value or its
    /// default.
    /// </summary>
    private static AuditLineItemUniqueAsset
        MapActionOnlyUniqueAsset(AssetEntry assetEntry) =>
        new()
        {
            AssetId = assetEntry.AssetId,
            CrossRef = assetEntry.SerialNumber,
            TrackNum = assetEntry.TagValueOrDefault(),
            IsExpected = false,
            IsFound = true,
            IsOnAction = true
        };
}
