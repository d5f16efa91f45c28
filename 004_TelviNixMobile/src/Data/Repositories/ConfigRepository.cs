/*
 * Reads configuration objects stored as JSON under fixed keys in the Config table and deserializes
 * them into typed models.
 */
using System;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories
{
    public class ConfigRepository
    {
        private readonly IDatabaseManager databaseManager;

        public ConfigRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Any failure while reading or deserializing the device config logs the user out through
        /// the resolved navigation provider and returns null, so callers must handle a null result.
        /// The other getters let exceptions propagate.
        /// </summary>
        public DeviceConfig GetDeviceConfig()
        {
            try
            {
                return GetConfig<DeviceConfig>("deviceConfig");
            }
            catch
            {
                IoC.Resolve<INavigationProvider>().Logout(null);
                return null;
            }
        }

        public UserDetails GetUserDetails()
        {
            return GetConfig<UserDetails>("userDetails");
        }

        public CustomInfoConfig GetCustomInfoConfig()
        {
            return GetConfig<CustomInfoConfig>("customInfoConfig");
        }

        /// <summary>
        /// Single throws unless exactly one row has the key, so a missing or duplicated key fails
        /// before deserialization.
        /// </summary>
        private TConfig GetConfig<TConfig>(string key) where TConfig : class
        {
            using (var connection = databaseManager.ConnectionFor<ConfigTable>())
            {
                return
                    connection.Table<ConfigTable>().Where(d => d.Key == key).ToList().
                        Single().Json.DeserializeToObject<TConfig>();
            }
        }
    }
}
