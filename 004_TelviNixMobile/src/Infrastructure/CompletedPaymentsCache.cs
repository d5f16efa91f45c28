/*
 * File-backed cache of completed payments with lookup by user and server, and removal of entries
 * that are older than HoursToStoreCompletedPayments or that the caller chooses. The retention
 * hours come from the device config captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class CompletedPaymentsCache : FileCache<CompletedPayment>
    {
        private readonly DeviceConfig deviceConfig;

        public CompletedPaymentsCache(IDeviceConfigManager deviceConfigManager)
            : base("CompletedPaymentsCache ", null)
        {
            deviceConfig = deviceConfigManager.Current;
        }

        public IEnumerable<CompletedPayment> GetByUser(int userId, string baseUrl)
        {
            return Load().Where(p => p.UserId == userId && p.BaseServerUrl == baseUrl);
        }

        public void RemoveStalePayments()
        {
            var currentPayments = Load();

            var cutoffDate = DateTime.UtcNow.AddHours(-deviceConfig.HoursToStoreCompletedPayments);

            foreach (var it in currentPayments)
            {
                if (it.Finished < cutoffDate)
                    Delete(it.StoredPath);
            }
        }

        public void RemovePayments(List<CompletedPayment> selectedPayments)
        {
            foreach (var cached in Load())
            {
                // Matches on StoredPath rather than object identity, so copies carrying the same
                // path delete the cached file; paths that are not cached are ignored.
                if (selectedPayments.Any(p => p.StoredPath == cached.StoredPath))
                {
                    Delete(cached.StoredPath);
                }
            }
        }
    }
}
