/*
 * Loads the device configuration lazily from the reference database through ConfigRepository. It
 * keeps the result, and reloads it only when the last reference sync time is later than the sync
 * time recorded at the previous load.
 */
using System;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class DeviceConfigManager : IDeviceConfigManager
    {
        private IDatabaseManager databaseManager;
        private IPreferencesManager preferencesManager;
        private DeviceConfig deviceConfig;
        private DateTime? deviceConfigDate;

        public DeviceConfigManager(IDatabaseManager databaseManager, IPreferencesManager preferencesManager)
        {
            this.databaseManager = databaseManager;
            this.preferencesManager = preferencesManager;
        }

        public DeviceConfig Current
        {
            get
            {
                // A comparison involving a null DateTime is false, so a missing sync time keeps
                // the cached configuration.
                if (deviceConfig == null || (preferencesManager.LastReferenceDbSync > deviceConfigDate))
                {
                    // When the databases are not installed, the previous value is returned
                    // unchanged, which is null if nothing has been loaded yet.
                    if (databaseManager.DatabasesInstalled)
                    {
                        var configRepo = new ConfigRepository(databaseManager);
                        deviceConfig = configRepo.GetDeviceConfig();
                        deviceConfigDate = preferencesManager.LastReferenceDbSync;
                    }
                }

                return deviceConfig;
            }
        }
    }
}
