/*
 * File cache of recently delivered assets. Entries older than the device's configured number of
 * hours are deleted before the cache is read.
 */
using System.Linq;
using System;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.Models
{
    public class DeliveredAssetsCache : FileCache<DeliveredAsset>
    {
        private readonly DeviceConfig deviceConfig;

        public DeliveredAssetsCache(IDeviceConfigManager deviceConfigManager)
            : base($"{nameof(DeliveredAsset)}s ")
        {
            // The device config is read once here, in the constructor.
            this.deviceConfig = deviceConfigManager.Current;
        }

        public void PruneStaleAssets()
        {
            // For example, with 24 hours at 12:00 UTC, entries finished before 12:00 UTC the
            // previous day are deleted through their StoredPath.
            var cutoffDate = DateTime.UtcNow.AddHours(-deviceConfig.HoursToStoreDeliveredAssets);
            foreach (var staleAsset in Load().Where(x => x.DeliveryCompletedDateUtc < cutoffDate))
            {
                Delete(staleAsset.StoredPath);
            }
        }

        public System.Collections.Generic.IEnumerable<DeliveredAsset> GetRecentlyDeliveredAssets()
        {
            // Pruning runs first, so the following Load returns only entries inside the retention
            // window.
            PruneStaleAssets();
            return Load();
        }
    }
}
