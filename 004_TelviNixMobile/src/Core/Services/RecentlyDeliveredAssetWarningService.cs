/*
 * Decides whether a scanned tag or serial number may be added when it matches an asset that was
 * recently delivered or returned, asking the user through the adapter. Create builds two maps from
 * the delivered-assets cache, keyed by track number and by serial number, keeping the newest
 * delivery for each key. ClientDoesNotWarnUsers, and Create when warnings are disabled, produce
 * empty maps, so every lookup misses. A track-number match takes precedence over a serial match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Services
{
    public class RecentlyDeliveredAssetWarningService
    {
        /// <summary>
        /// Keyed by TrackNum, although the parameter and lookups call it a tag. Each value is the
        /// most recent delivery for that key.
        /// </summary>
        private readonly IDictionary<string, DeliveredAsset> recentlyDeliveredAssetsByTagMap;
        private readonly IDictionary<string, DeliveredAsset> recentlyDeliveredAssetsBySerialMap;

        private RecentlyDeliveredAssetWarningService(
            IDictionary<string, DeliveredAsset> recentlyDeliveredAssetsByTagMap = null, 
            IDictionary<string, DeliveredAsset> recentlyDeliveredAssetsBySerialMap = null)
        {
            this.recentlyDeliveredAssetsByTagMap = recentlyDeliveredAssetsByTagMap ?? new Dictionary<string, DeliveredAsset>();
            this.recentlyDeliveredAssetsBySerialMap = recentlyDeliveredAssetsBySerialMap ?? new Dictionary<string, DeliveredAsset>();
        }

        public async Task<bool> ShouldContinue(string tagValue, string serialNumberValue, IAdapter adapter)
        {
            // When both inputs are blank there is nothing to look up, so the entry is allowed
            // without a prompt.
            if (tagValue.DoesNotHaveValue() && serialNumberValue.DoesNotHaveValue())
                return true;

            // Nulls become empty strings, because looking up a null key in the Dictionary
            // instances built here would throw ArgumentNullException.
            tagValue ??= string.Empty;
            serialNumberValue ??= string.Empty;

            if (recentlyDeliveredAssetsByTagMap.DoesNotContainKey(tagValue)
                && recentlyDeliveredAssetsBySerialMap.DoesNotContainKey(serialNumberValue))
                return true;

            // The tag is checked first, so if the tag matches asset A and the serial matches asset
            // B, the user is warned only about A, by its track number.
            if (tagValue.HasValue() 
                && recentlyDeliveredAssetsByTagMap.TryGetValue(tagValue, out var deliveredAsset)
                && deliveredAsset != null) 
                    return await UserWantsToContinue(deliveredAsset, adapter, isTagMatch: true);

            if (serialNumberValue.HasValue()
                && recentlyDeliveredAssetsBySerialMap.TryGetValue(serialNumberValue, out var serialNumberBasedDeliveredAsset)
                && serialNumberBasedDeliveredAsset != null)
                return await UserWantsToContinue(serialNumberBasedDeliveredAsset, adapter, isTagMatch: false);

            // Reached when a key matched but its stored asset was null. The entry is then rejected
            // without a prompt.
            return false;
        }

        /// <summary>
        /// The title depends on IsShip (delivered or returned). The user's answer to the confirm
        /// dialog becomes the continue decision.
        /// </summary>
        private static async Task<bool> UserWantsToContinue(DeliveredAsset asset, IAdapter adapter, bool isTagMatch)
        {
            var title = asset.IsShip
                ? Localization.LocalizableStrings.AssetRecentlyDeliveredTitle
                : Localization.LocalizableStrings.AssetRecentlyReturnedTitle;
            var warningMessage = GetWarningMessage(asset, isTagMatch);

            return await adapter.ConfirmAsync(title, warningMessage, Localization.LocalizableStrings.YesAddAsset, Localization.LocalizableStrings.No);
        }

        /// <summary>
        /// isTrackNumMatch picks TrackNum or SerialNumber as the first format argument. The other
        /// arguments are the lowercased relative time, the holder's display name, the order number
        /// only when one exists, and the local time string.
        /// </summary>
        private static string GetWarningMessage(DeliveredAsset asset, bool isTrackNumMatch)
        {
            var formattableString = isTrackNumMatch
                ? asset.TrackNum
                : asset.SerialNumber;

            if (asset.OrderNumber.HasValue())
                return (asset.IsShip ? Localization.LocalizableStrings.RecentlyDeliveredAssetWarningWithOrderNumber : Localization.LocalizableStrings.RecentlyReturnedAssetWarningWithOrderNumber).FormatUsing(formattableString,
                    asset.DeliveryCompletedDateUtc.ToRelativeTime().ToLower(),
                    asset.HolderDisplayName,
                    asset.OrderNumber,
                    asset.DeliveryCompletedDateUtc.ToLocalTimeOnlyString());

            return (asset.IsShip ? Localization.LocalizableStrings.RecentlyDeliveredAssetWarning : Localization.LocalizableStrings.RecentlyReturnedAssetWarning).FormatUsing(formattableString,
                asset.DeliveryCompletedDateUtc.ToRelativeTime().ToLower(),
                asset.HolderDisplayName,
                asset.DeliveryCompletedDateUtc.ToLocalTimeOnlyString());
        }

        public static RecentlyDeliveredAssetWarningService Create(DeviceConfig deviceConfig)
        {
            // A missing config or a non-positive HoursToStoreDeliveredAssets disables warnings
            // without reading the cache; for example, a value of 0 does this.
            if (deviceConfig is null || deviceConfig.HoursToStoreDeliveredAssets <= 0)
                return ClientDoesNotWarnUsers();

            var dataModelCache = IoC.Resolve<DeliveredAssetsCache>();
            var deliveredAssetCache = dataModelCache.GetRecentlyDeliveredAssets().ToArray();

            // Grouping before ToDictionary prevents duplicate-key exceptions. If the cache holds
            // an earlier and a later delivery for the same track number, only the later one is
            // kept. Keys use the default case-sensitive string comparison.
            var recentlyDeliveredAssetsByTagMap = deliveredAssetCache
                .Where(x => x.TrackNum.HasValue())
                .GroupBy(x => x.TrackNum)
                .ToDictionary(x => x.Key, x => x
                    .OrderByDescending(a => a.DeliveryCompletedDateUtc)
                    .First());

            var recentlyDeliveredAssetsBySerialMap = deliveredAssetCache
                .Where(x => x.SerialNumber.HasValue())
                .GroupBy(x => x.SerialNumber)
                .ToDictionary(x => x.Key, x => x
                    .OrderByDescending(a => a.DeliveryCompletedDateUtc)
                    .First());

            return new RecentlyDeliveredAssetWarningService(recentlyDeliveredAssetsByTagMap, recentlyDeliveredAssetsBySerialMap);
        }

        public static RecentlyDeliveredAssetWarningService ClientDoesNotWarnUsers()
        {
            return new RecentlyDeliveredAssetWarningService();
        }
    }
}
