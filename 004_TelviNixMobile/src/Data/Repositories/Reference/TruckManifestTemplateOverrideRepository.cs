/*
 * Returns the truck manifest template overrides assigned to a location in the reference database.
 * The raw query joins each override to its location assignments and binds the location id to the
 * single placeholder. Each row is mapped to a TruckManifestTemplateOverride with its id and
 * content.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class TruckManifestTemplateOverrideRepository(IDatabaseManager databaseManager)
        : BaseRepository<TruckManifestTemplateOverridesTable, TruckManifestTemplateOverride>(DatabaseType.Reference,
            databaseManager), ITruckManifestTemplateOverrideRepository
    {
        /// <summary>
        /// The inner join drops overrides that have no assignment, so a location with no assigned
        /// overrides yields an empty result.
        /// </summary>
        private const string Query = @"select
                                            tmto.Id,
                                            tmto.Content
                                        from TruckManifestTemplateOverrides tmto
                                        inner join TruckManifestTemplateOverrideAssignedLocations al
                                        on al.TruckManifestTemplateOverrideId = tmto.Id
                                        where al.LocationId = ?";

        public IEnumerable<TruckManifestTemplateOverride> GetOverridesByLocation(int locationId)
        {
            return QueryItemsAsModels(Query, [locationId]);
        }

        protected override TruckManifestTemplateOverride ConvertToModel(TruckManifestTemplateOverridesTable table)
        {
            return new TruckManifestTemplateOverride
            {
                Content = table.Content,
                Id = table.Id
            };
        }
    }
}
