/*
 * Provides query helpers over asset entries: they check whether an entry has a known Id, match
 * entries against an Id, track number and serial number, and build identifier strings. The
 * longest-length helpers copy the sequence to an array once, return 0 when it is empty, and
 * otherwise take the longest identifier string.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public static class AssetEntryExtensions
    {
        public static string? TagValueOrDefault(this AssetEntry? item)
        {
            return item?.Tag?.Value;
        }

        public static bool IsKnownAsset(this AssetEntry? item)
        {
            // A null entry and an AssetId of 0 both count as unknown.
            return (item?.AssetId ?? 0) != 0;
        }

        public static bool IsUnknownAsset(this AssetEntry? item)
        {
            return !item.IsKnownAsset();
        }

        public static bool HasNoMatchFor(this IEnumerable<AssetEntry> assetEntries, int assetId, string? trackNum, string? serialNumber)
        {
            return !assetEntries.HasMatchFor(assetId, trackNum, serialNumber);
        }

        public static bool HasMatchFor(this IEnumerable<AssetEntry> assetEntries, int assetId, string? trackNum, string? serialNumber)
        {
            // How an entry matches is left to AssetEntry.Matches; this method only reports whether
            // any entry matches.
            return assetEntries.Any(aa => aa.Matches(assetId, trackNum, serialNumber));
        }

        public static bool AlreadyHasAssetWithValueFor(this IEnumerable<AssetEntry> assetEntries, int customAssetInfoTypeId)
        {
            return assetEntries.Any(asset => asset.HasCustomAssetInfoWithValue(customAssetInfoTypeId));
        }

        public static int LengthOfLongestBarcode(this IEnumerable<AssetEntry> assets)
        {
            var entries = assets.ToArray();

            // The emptiness check is needed because Max throws on an empty sequence. An entry
            // without a tag counts as length 0.
            return entries.None() ? 0 : entries.Max(ae => ae.TagValueOrDefault()?.Length ?? 0);
        }

        public static int LengthOfLongestSerialNumberFallBackToBarcode(this IEnumerable<AssetEntry> assets)
        {
            var entries = assets.ToArray();

            return entries.None() ? 0 : entries.Max(ae => ae.SerialNumberFallBackToBarcode()?.Length ?? 0);
        }

        public static string? SerialNumberFallBackToBarcode(this AssetEntry asset)
        {
            // Uses the serial number when it has a value; otherwise it falls back to the tag
            // value.
            return asset.SerialNumber.HasValue() ? asset.SerialNumber : asset.TagValueOrDefault();
        }

        public static int LengthOfLongestFullIdentifier(this IEnumerable<AssetEntry> assets)
        {
            var entries = assets.ToArray();
            return entries.None() ? 0 : entries.Max(ae => ae.FullIdentifier()?.Length ?? 0);
        }

        public static string? FullIdentifier(this AssetEntry asset)
        {
            var tag = asset.TagValueOrDefault();
            var serialNumber = asset.SerialNumber;
            var tagHasValue = tag.HasValue();
            var hasSerialNumber = serialNumber.HasValue();

            // Tag "A1" with serial "S9" gives "A1/S9". A tag alone gives "A1", a serial alone
            // gives "S9", and with neither the result is an empty string.
            return tagHasValue && hasSerialNumber ? $"{tag}/{serialNumber}" : tagHasValue ? tag : hasSerialNumber ? serialNumber : string.Empty;
        }
    }
}
