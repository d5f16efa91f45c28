/*
 * Produces one audit summary line per product code by merging the server's audit status with the
 * action's scanned and not-scanned entries. Server product codes are mapped first. Before that,
 * invalid server assets that a local entry matches take the local product code and move to the
 * valid list, so the new code is in place when the server assets are grouped. Product codes that
 * appear only in local entries are then added with zero expected and server quantities. The move
 * changes the audit status info passed in.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.Mapping;

public class AuditLineItemMapper
{
    public static IEnumerable<AuditLineItem> MapAll(IAuditAction action)
    {
        IAuditStatusInfo auditStatusInfo = action.AuditStatusInfo;
        AssetEntry[] uniqueAssetsOnAction = action.Assets.ToArray();
        NotScannedAssetEntry[] notScannedAssetsOnAction = action.NotScannedAssets.ToArray();
        // Materialized once so the action-only pass checks against the same line objects that are
        // returned.
        var actionsMappedByServerInfo =
            MapLineItemsForServerProductCodes(auditStatusInfo, uniqueAssetsOnAction, notScannedAssetsOnAction)
                .ToArray();
        var productCodesOnAuditOnly =
            MapLineItemsForActionOnlyProductCodes(actionsMappedByServerInfo, uniqueAssetsOnAction,
                notScannedAssetsOnAction);

        // Server-derived lines come first, followed by the action-only lines.
        return actionsMappedByServerInfo.Concat(productCodesOnAuditOnly);
    }

    private static IEnumerable<AuditLineItem> MapLineItemsForServerProductCodes(
        IAuditStatusInfo auditStatusInfo,
        AssetEntry[] uniqueActionAssets,
        NotScannedAssetEntry[] notScannedActionAssets
    )
    {
        // Without server info no server lines are built and no invalid assets are moved.
        if (auditStatusInfo == null)
        {
            return Array.Empty<AuditLineItem>();
        }

        MoveInvalidAssetsClassifiedOnAction(auditStatusInfo, uniqueActionAssets);

        return auditStatusInfo.AllAuditAssets
            .Where(vaa => vaa.ProductCode != null)
            .GroupBy(vaa => vaa.ProductCode)
            .ToArray()
            .Select(grouping => MapOneFromServer(grouping, uniqueActionAssets, notScannedActionAssets));
    }

    private static void MoveInvalidAssetsClassifiedOnAction(IAuditStatusInfo auditStatusInfo,
        AssetEntry[] uniqueActionAssets)
    {
        List<AuditAssetInfo> assetsWithReplacements = new();

        foreach (var invalidAsset in auditStatusInfo.InvalidAuditAssets)
        {
            // More than one matching local entry makes SingleOrDefault throw; with no match the
            // asset stays invalid.
            AssetEntry actionAssetEntry = uniqueActionAssets.SingleOrDefault(
                ae => ae.Matches(invalidAsset.AssetId,
                    invalidAsset.TrackNum,
                    invalidAsset.CrossRef));

            if (actionAssetEntry == null)
            {
                continue;
            }

            // use the audit entry's product code, which is the updated (proper) product code
            invalidAsset.ProductCode = actionAssetEntry.ProductCode;
            assetsWithReplacements.Add(invalidAsset);
        }

        if (!assetsWithReplacements.Any())
        {
            return;
        }

        // Removal waits until the loop ends so the collection is not changed while it is being
        // enumerated.
        foreach (var remapped in assetsWithReplacements)
        {
            auditStatusInfo.InvalidAuditAssets.Remove(remapped);
        }

        auditStatusInfo.ValidAuditAssets.AddRange(assetsWithReplacements);
    }

    private static AuditLineItem MapOneFromServer(
        IGrouping<ProductCode, AuditAssetInfo> serverAssetsByProductCode,
        AssetEntry[] uniqueAssetsOnAction,
        NotScannedAssetEntry[] notScannedAssetsOnAction
    )
    {
        ProductCode productCode = serverAssetsByProductCode.Key;
        var assetsOnServer = AuditAssetsOnServer.Create(serverAssetsByProductCode.ToArray());

        var assetsOnAction = AuditAssetsOnAction.CreateFor(
            productCode.Id,
            uniqueAssetsOnAction,
            notScannedAssetsOnAction,
            serverAssetsByProductCode.ToArray()
        );

        // The server and the action count surprise finds separately, so both counts are added.
        var uniqueSurpriseFinds = assetsOnServer.UniqueSurpriseFindQuantity + assetsOnAction.UniqueSurpriseFindQuantity;
        // A unique the server lists as missing is not counted when a local unique entry matches
        // it.
        var missingUniques = assetsOnServer.MissingUniques
            .Count(asset => assetsOnAction.Unique.HasNoMatchFor(asset.AssetId, asset.TrackNum, asset.CrossRef));

        // Expected not-scanned units minus those found on the server, those found on the action
        // and the surprise-found uniques, floored at zero; e.g. 10, 3, 2 and 1 give 4 missing,
        // while 10, 6, 5 and 1 give 0 rather than -4.
        var notScannedMissing =
            Math.Max(
                assetsOnServer.NotScannedExpectedQuantity -
                assetsOnServer.NotScannedFoundQuantity -
                assetsOnAction.NotScannedFoundQuantity -
                uniqueSurpriseFinds,
                0);

        // Only the first server asset's flag is read, so it stands for the whole group.
        var invalidProductCode = serverAssetsByProductCode.FirstOrDefault()?.HasInvalidProductCode ?? false;
        var hasUniqueSurpriseFinds = assetsOnAction.UniqueSurpriseFindQuantity > 0 || assetsOnServer.UniqueSurpriseFindQuantity > 0;
        // True when not-scanned units found on the server and on the action together exceed what
        // the server expects.
        var scannedNotScannedExceeded = assetsOnServer.NotScannedFoundQuantity + assetsOnAction.NotScannedFoundQuantity > assetsOnServer.NotScannedExpectedQuantity;

        return new AuditLineItem
        {
            CurrentActionQuantity = assetsOnAction.FoundQuantity,
            ExpectedQuantity = assetsOnServer.ExpectedQuantity,
            HasInvalidProductCode = invalidProductCode,
            MissingAssetsQuantity = missingUniques + notScannedMissing,
            ProductCode = productCode,
            ServerQuantity = assetsOnServer.FoundQuantity,
            HasSurpriseFind = hasUniqueSurpriseFinds,
            HasUnexpectedNotScannedAssets = scannedNotScannedExceeded
        };
    }

    private static IEnumerable<AuditLineItem> MapLineItemsForActionOnlyProductCodes(
        AuditLineItem[] serverLineItems,
        AssetEntry[] uniqueAssetsOnAction,
        NotScannedAssetEntry[] notScannedAssetsOnAction
    )
    {
        var assetsOnAction = uniqueAssetsOnAction.Cast<IAssetEntry>();
        var notScannedEntriesOnAction = notScannedAssetsOnAction.Cast<IAssetEntry>();

        // Pooling both entry kinds yields one line per product code, and codes already covered by
        // a server line are skipped.
        var productCodesOnAuditOnly = assetsOnAction
            .Concat(notScannedEntriesOnAction)
            .Where(ae => ae.ProductCode != null)
            .GroupBy(ae => ae.ProductCode)
            .Where(g => serverLineItems.DoesNotIncludeProduct(g.Key.Id))
            .Select(MapOneFromAction);

        return productCodesOnAuditOnly.ToArray();
    }

    private static AuditLineItem MapOneFromAction(IGrouping<ProductCode, IAssetEntry> assetsByProductCode)
    {
        // DisplayQuantity lets unique and not-scanned entries add to one total.
        var currentActionQuantity = assetsByProductCode.Sum(c => c.DisplayQuantity);

        return new AuditLineItem
        {
            ProductCode = assetsByProductCode.Key,
            CurrentActionQuantity = currentActionQuantity,
            ExpectedQuantity = 0,
            ServerQuantity = 0,
            MissingAssetsQuantity = 0,
            HasSurpriseFind = assetsByProductCode.OfType<AssetEntry>().Any(),
            HasUnexpectedNotScannedAssets = assetsByProductCode.OfType<NotScannedAssetEntry>().Any()
        };
    }
}
