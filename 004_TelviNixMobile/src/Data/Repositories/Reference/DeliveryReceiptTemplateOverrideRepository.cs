/*
 * Returns the delivery receipt template overrides assigned to a location by joining the overrides
 * to their location assignments. Only the id and content are read and mapped to the model.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class DeliveryReceiptTemplateOverrideRepository : BaseRepository<DeliveryReceiptTemplateOverrideTable, DeliveryReceiptTemplateOverride>
    {
        /// <summary>
        /// The inner join keeps only overrides that have an assignment for the location. An
        /// override assigned to the same location more than once comes back once per assignment
        /// row.
        /// </summary>
        private const string Query = @"select
                                            drto.Id,
                                            drto.Content
                                        from DeliveryReceiptTemplateOverrides drto
                                        inner join DeliveryReceiptTemplateOverrideAssignedLocations al
                                        on al.DeliveryReceiptTemplateOverrideId = drto.Id
                                        where al.LocationId = ?";

        public DeliveryReceiptTemplateOverrideRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        public IEnumerable<DeliveryReceiptTemplateOverride> GetOverridesByLocation(int locationId)
        {
            // The location id fills the single placeholder.
            return QueryItemsAsModels(Query, locationId);
        }
        
        protected override DeliveryReceiptTemplateOverride ConvertToModel(DeliveryReceiptTemplateOverrideTable table)
        {
            // Only Id and Content are read by Query, so those are the only fields mapped.
            return new DeliveryReceiptTemplateOverride
            {
                Content = table.Content,
                Id = table.Id
            };
        }
    }
}
