/*
 * LINQ helpers that check whether any AssetEntry in a sequence matches an asset id, track number
 * and serial number, or already carries a value for a given custom info type.
 */
namespace TelviNix.Mobile.Models
{
    using System.Collections.Generic;
    using System.Linq;

    public static class SequenceOfAssetEntryExtensions
    {
        public static bool HasNoMatchFor(this IEnumerable<AssetEntry> assetEntries, int assetId, string trackNum, string serialNumber)
        {
            // An empty sequence has no match, so this returns true for it.
            return !HasMatchFor(assetEntries, assetId, trackNum, serialNumber);
        }

        public static bool HasMatchFor(this IEnumerable<AssetEntry> assetEntries, int assetId, string trackNum, string serialNumber)
        {
            return assetEntries.Any(aa => aa.Matches(assetId, trackNum, serialNumber));
        }

        public static bool AlreadyHasAssetWithValueFor(this IEnumerable<AssetEntry> assetEntries, int customAssetInfoTypeId)
        {
            return assetEntries.Any(asset => asset.HasCustomAssetInfoWithValue(customAssetInfoTypeId));
        }
    }
}
