/*
 * Builds one audit line item per product code from the server's audit status and the current
 * action's assets. First, each invalid server asset that an action asset matches takes that
 * asset's product code and moves to ValidAuditAssets, which changes the shared auditStatusInfo.
 * Server assets are then grouped by product code and counted against action assets with the same
 * code Id. Action product codes that have no server line item get their own line items, appended
 * after the server ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models.Mapping
{
    public class CustomerAuditLineItemMapper
    {
        private readonly CustomerAuditStatusInfo auditStatusInfo;
        private readonly AssetEntry[] actionAssets;

        public CustomerAuditLineItemMapper(CustomerAuditStatusInfo auditStatusInfo, IEnumerable<AssetEntry> actionAssets)
        {
            this.auditStatusInfo = auditStatusInfo;
            this.actionAssets = actionAssets.ToArray();
        }

        public IEnumerable<CustomerAuditLineItem> MapAll()
        {
            // Materialized so each group is mapped once and the action-only step checks against a
            // fixed set of server line items.
            var serverMapped = MapLineItemsForServerProductCodes().ToArray();
            var remainingActionOnlyMapped = MapLineItemsForActionOnlyProductCodes(serverMapped);

            return serverMapped.Concat(remainingActionOnlyMapped);
        }

        private IEnumerable<CustomerAuditLineItem> MapLineItemsForServerProductCodes()
        {
            // Without a status, every action product code becomes an action-only line item.
            if (auditStatusInfo == null) return new CustomerAuditLineItem[0];

            MoveInvalidAssetsClassifiedOnAction();

            // Assets without a product code are dropped. Grouping uses ProductCode's own equality,
            // whereas action assets are matched to a group by Id.
            var groupedByProductCode = auditStatusInfo.AllAuditAssets.Where(vaa => vaa.ProductCode != null).GroupBy(vaa => vaa.ProductCode).ToArray();
            var mapped = groupedByProductCode.Select(MapOneFromServer);

            return mapped;
        }

        private void MoveInvalidAssetsClassifiedOnAction()
        {
            var classifiedAssets = new List<CustomerAuditAssetInfo>();
            foreach (var invalidAsset in auditStatusInfo.InvalidAuditAssets)
            {
                // SingleOrDefault throws InvalidOperationException when more than one action asset
                // matches the same invalid asset.
                var matchingActionAsset =
                    actionAssets.SingleOrDefault(ae => ae.Matches(invalidAsset.AssetId, invalidAsset.TrackNum, invalidAsset.CrossRef));

                if (matchingActionAsset == null) continue;

                invalidAsset.ProductCode = matchingActionAsset.ProductCode;
                classifiedAssets.Add(invalidAsset);
            }

            // Removal waits until the loop ends, because the loop enumerates InvalidAuditAssets
            // itself.
            if (!classifiedAssets.Any()) return;

            foreach (var reclassifiedAsset in classifiedAssets)
            {
                auditStatusInfo.InvalidAuditAssets.Remove(reclassifiedAsset);
            }

            auditStatusInfo.ValidAuditAssets.AddRange(classifiedAssets);
        }

        private CustomerAuditLineItem MapOneFromServer(IGrouping<ProductCode, CustomerAuditAssetInfo> assetsByProductCode)
        {
            var productCode = assetsByProductCode.Key;
            var matchingActionAssets = actionAssets.Where(assetEntry => assetEntry.ProductCode?.Id == productCode.Id).ToArray();

            // Action assets of this code that match no server asset in the group count as surprise
            // finds. They are added to the assets the server reports found but not expected.
            var actionUniqueAssetsNotInServerAssets = matchingActionAssets.Count(assetsByProductCode.HasNoMatchFor);
            var surpriseFindQuantity = assetsByProductCode.Count(auditAssetInfo => auditAssetInfo.IsSurpriseFindOnServer) + actionUniqueAssetsNotInServerAssets;

            var expectedUniqueAssets = assetsByProductCode.Where(a => a.IsUnique && a.IsMissingOnServer).ToArray();
            // A unique asset the server expects but has not found stays missing only if no action
            // asset of this code matches it.
            var missingUniqueAssetCount = expectedUniqueAssets.Count(asset => matchingActionAssets.HasNoMatchFor(asset.AssetId, asset.TrackNum, asset.CrossRef));
            var notScannedUnique = assetsByProductCode.Where(auditAssetInfo => auditAssetInfo.IsNotScannedAsset);
            var notScannedUniqueQuantity = notScannedUnique.Sum(a => a.Quantity);


            // Surprise finds fill non-scanned slots. With 1 unique missing, a non-scanned quantity
            // of 4 and 1 surprise find, 1 + 3 = 4 assets are missing; with 6 surprise finds, the
            // non-scanned part floors at 0.
            var missingAssetsCorrectedForActionClaiming = Math.Max(notScannedUniqueQuantity - surpriseFindQuantity, 0);
            var missingAssetCount = missingUniqueAssetCount + missingAssetsCorrectedForActionClaiming;

            var invalidProductCodeLineItem = assetsByProductCode.FirstOrDefault();

            // Only the first asset in the group decides the invalid flag.
            var hasInvalidProductCode = invalidProductCodeLineItem?.HasInvalidProductCode ?? false;

            var totalUniqueExpectedCount = assetsByProductCode.Count(auditAssetInfo => auditAssetInfo.IsUnique && auditAssetInfo.IsExpected);
            // Unique expected assets minus those still missing, so assets found on the server and
            // those matched on the action both count.
            var expectedAssetsFound = totalUniqueExpectedCount - missingUniqueAssetCount;
            // CurrentActionQuantity counts action entries rather than summing DisplayQuantity as
            // action-only items do. ExpectedQuantity and ServerQuantity count entries, non-scanned
            // ones included, without weighing their Quantity.
            var lineItem = new CustomerAuditLineItem
            {
                CurrentActionQuantity = actionAssets.Count(ae => ae.ProductCode?.Id == productCode.Id),
                ExpectedQuantity = assetsByProductCode.Count(vaa => vaa.IsExpected),
                ExpectedAssetsFoundQuantity = expectedAssetsFound,
                HasInvalidProductCode = hasInvalidProductCode,
                MissingAssetsQuantity = missingAssetCount,
                SurpriseFindQuantity = surpriseFindQuantity,
                ProductCode = productCode,
                ServerQuantity = assetsByProductCode.Count(vaa => vaa.IsFound)
            };

            return lineItem;
        }

        private IEnumerable<CustomerAuditLineItem> MapLineItemsForActionOnlyProductCodes(CustomerAuditLineItem[] serverLineItems)
        {
            // Action assets without a product code are skipped. A group qualifies only when no
            // server line item has the same product code Id.
            var unaccountedForProductCodeAssets =
                actionAssets
                    .Where(ae => ae.ProductCode != null)
                    .GroupBy(ae => ae.ProductCode)
                    .Where(g => serverLineItems.DoesNotIncludeProduct(g.Key.Id));

            return unaccountedForProductCodeAssets.Select(MapOneFromAction).ToArray();
        }

        private static CustomerAuditLineItem MapOneFromAction(IGrouping<ProductCode, IAssetEntry> assetsByProductCode)
        {
            // The server expects nothing here, so the whole displayed quantity counts both as
            // current and as surprise finds.
            var action = assetsByProductCode.Sum(c => c.DisplayQuantity);
            return new CustomerAuditLineItem
            {
                ProductCode = assetsByProductCode.Key,
                CurrentActionQuantity = action,
                ExpectedQuantity = 0,
                ServerQuantity = 0,
                MissingAssetsQuantity = 0,
                SurpriseFindQuantity = action
            };
        }
    }
}
