/*
 * Caches truck inventory line items on disk, one entry per truck key and server base URL, each
 * with a UTC expiry. Lookups first delete expired entries, then return the first still-valid
 * match, or null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class TruckInventoryCache : FileCache<TruckInventoryCache.TruckInventoryCacheEntry>
    {
        public TruckInventoryCache(IDeviceConfigManager deviceConfigManager)
            : base("TruckInventoryCache", null) { }

        public class TruckInventoryCacheEntry : ICachable
        {
            public int Key { get; }
            public List<TruckLoadInventoryLineItem> Value { get; }
            public DateTime ExpiresAt { get; }
            public string BaseServerUrl { get; }
            public string StoredPath { get; set; }
            public DateTime CreatedAt { get; set; }

            public TruckInventoryCacheEntry(int key, string baseServerUrl, DateTime expiresAt, List<TruckLoadInventoryLineItem> value)
            {
                Key = key;
                BaseServerUrl = baseServerUrl;
                Value = value;
                ExpiresAt = expiresAt;
                // CreatedAt is stamped in UTC, matching the UTC comparisons made against
                // ExpiresAt.
                CreatedAt = DateTime.UtcNow;
            }
        }

        public TruckInventoryCacheEntry GetByTruckIdAfterRemovingStale(int truckId, string baseUrl)
        {
            RemoveStaleActions();
            // The expiry test is repeated on the loaded entries, so an entry that expires after
            // the purge is still not returned.
            return Load()
                .FirstOrDefault(a => a.ExpiresAt >= DateTime.UtcNow && a.Key == truckId && a.BaseServerUrl == baseUrl);
        }

        public void RemoveAllActions()
        {
            foreach (var action in Load())
            {
                Delete(action.StoredPath);
            }
        }

        public void RemoveStaleActions()
        {
            foreach (var action in Load())
            {
                // An entry whose ExpiresAt equals the current time is kept; only entries strictly
                // in the past are deleted.
                if (action.ExpiresAt >= DateTime.UtcNow)
                    continue;
                Delete(action.StoredPath);
            }
        } 
    }
}
