/*
 * Reads settings stored as JSON under string keys in the reference database's config table and
 * deserializes them into the requested type. A missing key throws ArgumentException. Only
 * GetDeviceConfig catches failures; it logs the user out and returns null.
 */
using System;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class ConfigRepository : BaseRepository, IConfigRepository
    {
        public ConfigRepository(IDatabaseManager databaseManager) : base (DatabaseType.Reference, databaseManager)
        {
        }

        public DeviceConfig GetDeviceConfig()
        {
            try
            {
                // Any exception, whether a missing key or failed deserialization, leads to logout.
                // Wait blocks the caller until logout finishes, and only then is null returned.
                return GetConfig<DeviceConfig>("deviceConfig");
            }
            catch
            {
                IoC.Resolve<INavigationProvider>().Logout(null).Wait();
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

        private TConfig GetConfig<TConfig>(string key) where TConfig : class
        {
            // Key is matched exactly; two rows with the same key make SingleOrDefault throw.
            var config = GetSingleItem<ConfigTable>(c => c.Key == key);
            if (config == null)
            {
                // The message is the literal text "key", not the key that was asked for.
                throw new ArgumentException("key");
            }

            return config.Json.DeserializeToObject<TConfig>();
        }
    }
}
