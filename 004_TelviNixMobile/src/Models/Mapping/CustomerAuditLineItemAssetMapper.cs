/*
 * Builds the asset rows for one audit line item from the server's assets and the current action's
 * entries. A unique server asset is marked found on the action when an action entry matches it.
 * Action entries that match no unique server asset become surprise-find rows, and non-scanned
 * server entries collapse into one quantity row. The constructor copies both inputs to arrays so
 * they can be enumerated repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models.Mapping
{
    public class CustomerAuditLineItemAssetMapper
    {
        private readonly CustomerAuditAssetInfo[] serverAssets;
        private readonly AssetEntry[] actionAssets;

        public CustomerAuditLineItemAssetMapper(IEnumerable<CustomerAuditAssetInfo> serverAssets, IEnumerable<AssetEntry> actionAssets)
        {
            this.serverAssets = serverAssets.ToArray();
            this.actionAssets = actionAssets.ToArray();
        }

        public IEnumerable<ICustomerAuditLineItemAsset> MapAll()
        {
            var uniqueServerAssets = serverAssets.Where(a => a.IsUnique).ToArray();

            var mappedAssets = new List<ICustomerAuditLineItemAsset>();
            mappedAssets.AddRange(uniqueServerAssets.Select(caai => MapServerAsset(caai, actionAssets)));

            // Only unique server assets are matched against, so a non-scanned entry never absorbs
            // an action entry.
            var actionAssetsNotInServerAssets = actionAssets.Where(ae => uniqueServerAssets.None(a => a.Matches(ae)));
            mappedAssets.AddRange(actionAssetsNotInServerAssets.Select(MapActionOnlyAsset));

            var surpriseFindCount = mappedAssets.Count(a => a.IsSurpriseFind);
            var totalExpectedAssetCount = serverAssets.Where(a => a.IsNotScannedAsset).Sum(a => a.Quantity);
            // Surprise finds fill non-scanned slots. With quantities 3 and 2 and two surprise
            // finds, ExpectedQuantity is 5 and MissingQuantity is 3; with seven surprise finds,
            // MissingQuantity floors at 0.
            var missingAssetCount = Math.Max(totalExpectedAssetCount - surpriseFindCount, 0);

            if (totalExpectedAssetCount > 0)
            {
                mappedAssets.Add(new CustomerAuditLineItemNotScannedAsset
                {
                    ExpectedQuantity = totalExpectedAssetCount, MissingQuantity = missingAssetCount
                });
            }

            return mappedAssets;
        }

        private static ICustomerAuditLineItemAsset MapServerAsset(CustomerAuditAssetInfo serverAsset, IEnumerable<AssetEntry> actionAssets)
        {
            // An asset the server already reports as found keeps IsOnAction false, even if the
            // action also scanned it.
            if (serverAsset.IsFound) return serverAsset.ToLineItemAsset();

            var matchingActionAsset = actionAssets.FirstOrDefault(ae => ae.Matches(serverAsset.AssetId, serverAsset.TrackNum, serverAsset.CrossRef));
            if (matchingActionAsset == null) return serverAsset.ToLineItemAsset();

            return serverAsset.ToLineItemAssetFoundOnAction();
        }

        private static ICustomerAuditLineItemAsset MapActionOnlyAsset(AssetEntry assetEntry)
        {
            // The entry's serial number fills CrossRef and its tag value fills TrackNum.
            return new CustomerAuditLineItemUniqueAsset
            {
                AssetId = assetEntry.AssetId,
                CrossRef = assetEntry.SerialNumber,
                TrackNum = assetEntry.TagValueOrDefault(),
                IsExpected = false,
                IsFound = true,
                IsOnAction = true
            };
        }
    }
}
