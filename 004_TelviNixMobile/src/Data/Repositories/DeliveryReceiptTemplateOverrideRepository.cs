/*
 * Loads the receipt template overrides assigned to a location. It joins the overrides to their
 * location assignments and returns each override's Id and Content.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class DeliveryReceiptTemplateOverrideRepository
    {
        private readonly IDatabaseManager databaseManager;

        /// <summary>
        /// The inner join keeps only overrides that have an assignment for the requested location.
        /// An override assigned to that location more than once appears once per assignment row.
        /// </summary>
        private const string Query = @"select
                                            drto.Id,
                                            drto.Content
                                        from DeliveryReceiptTemplateOverrides drto
                                        inner join DeliveryReceiptTemplateOverrideAssignedLocations al
                                        on al.DeliveryReceiptTemplateOverrideId = drto.Id
                                        where al.LocationId = ?";

        public DeliveryReceiptTemplateOverrideRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// A location with no assignments yields no overrides.
        /// </summary>
        public IEnumerable<DeliveryReceiptTemplateOverride> GetOverridesByLocation(int locationId)
        {
            using (var db = databaseManager.ConnectionFor<DeliveryReceiptTemplateOverrideTable>())
            {
                return db.Query<DeliveryReceiptTemplateOverride>(Query, locationId);
            }
        }
    }
}
