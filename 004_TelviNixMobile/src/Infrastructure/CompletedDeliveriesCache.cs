/*
 * File-backed cache of completed deliveries, queried by user and server or by location and server.
 * The retention hours come from the device config captured at construction, so later config
 * changes are not seen by this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class CompletedDeliveriesCache : FileCache<CompletedDelivery>
    {
        private readonly DeviceConfig deviceConfig;

        public CompletedDeliveriesCache(IDeviceConfigManager deviceConfigManager)
            : base("CompletedDeliveriesCache ", null)
        {
            deviceConfig = deviceConfigManager.Current;
        }

        public IEnumerable<CompletedDelivery> GetByUser(int userId, string baseUrl)
        {
            return Load().Where(a => a.UserId == userId && a.BaseServerUrl == baseUrl);
        }

        public IEnumerable<CompletedDelivery> GetByLocationIdAfterRemovingStale(int locationId, string baseUrl)
        {
            RemoveStaleActions();

            // Example: with HoursToStoreCompletedDeliveries at 48, only deliveries finished within
            // the last 48 hours, measured from now in UTC, are returned.
            var cutoffDate = DateTime.UtcNow.AddHours(-deviceConfig.HoursToStoreCompletedDeliveries);

            return Load()
                .Where(a => a.Finished >= cutoffDate
                    && a.InventoryLocationTId == locationId 
                    && a.BaseServerUrl == baseUrl);
        }

        public void RemoveStaleActions()
        {
            var completedDeliveries = Load();

            var cutoffDate = DateTime.UtcNow.AddHours(-deviceConfig.HoursToStoreCompletedDeliveries);

            foreach (var it in completedDeliveries)
            {
                // Each entry that finished before the cutoff is deleted by its stored path, and
                // newer entries stay on disk.
                if (it.Finished < cutoffDate)
                    Delete(it.StoredPath);
            }
        }
    }
}
