/*
 * Reads keyed settings from the reference database and deserializes the stored value into whatever
 * type the caller asks for. The feature toggles are one such setting.
 */
using System;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class SettingsRepository(IDatabaseManager databaseManager)
        : BaseRepository(DatabaseType.Reference, databaseManager)
    {
        public T Get<T>(string key) where T : class
        {
            // Keys are compared case-insensitively by lowering both sides; a missing key makes
            // this method return null.
            var item = GetSingleItem<SettingsTable>(s => s.Key.ToLower() == key.ToLower());

            return item?.Value.DeserializeToObject<T>();
        }

        public FeatureToggles GetFeatureToggles()
        {
            // Default toggles are returned without any query when the databases are flagged
            // invalid, and also when no toggles setting is stored.
            if (DatabasesAreInvalid)
            {
                return new FeatureToggles();
            }

            var featureToggles = Get<FeatureToggles>("featuretoggles.json");

            return featureToggles ?? new FeatureToggles();
        }
    }
}
