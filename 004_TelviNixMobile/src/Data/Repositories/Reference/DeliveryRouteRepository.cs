/*
 * Reads delivery routes from the reference database: one by id, several by an id list, all routes
 * for a branch location, and a count for a branch. The id list and the branch id are written into
 * the SQL text as numbers. Every row becomes a model holding the id, name and branch location.
 */
using System.Collections.Generic;
using ServiceStack;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class DeliveryRouteRepository : BaseRepository<DeliveryRouteTable, DeliveryRoute>
    {
        public DeliveryRouteRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

		public DeliveryRoute Get(int id)
		{
			return GetSingleItemAsModel(dr => dr.Id == id);
		}

		public IEnumerable<DeliveryRoute> GetMany(IEnumerable<int> ids)
        {
            // An empty id list returns an empty sequence before any SQL is built.
            if (ids.None())
            {
                return System.Linq.Enumerable.Empty<DeliveryRoute>();
            }

            var queryFormat = @"select *
                        from DeliveryRoutes dr
                        where dr.Id in ({0})";

            // For example, ids {1, 4} give "where dr.Id in (1,4)".
            var idsFormatted = ids?.ToCsv().Trim();
            var query = string.Format(queryFormat, idsFormatted);

            return QueryItemsAsModels(query);
        }

        /// <summary>
        /// Returns 0 without querying when there is no branch. Otherwise the count comes from a
        /// scalar query on the branch id.
        /// </summary>
        public int CountDeliveryRoutes(int? branchLocationId)
        {
            if (!branchLocationId.HasValue)
            {
                return 0;
            }

            // The value is an int, so only digits go into the SQL text.
            return ExecuteScalar<int>($"select count(1) from DeliveryRoutes where BranchLocationId = {branchLocationId.Value}");
        }

        public IEnumerable<DeliveryRoute> GetByBranchLocationId(int branchLocationId)
        {
            return GetListAsModels(dr => dr.BranchLocationId == branchLocationId);
        }

        protected override DeliveryRoute ConvertToModel(DeliveryRouteTable table)
        {
            return new DeliveryRoute
            {
                Id = table.Id,
                Name = table.Name,
                BranchLocationId = table.BranchLocationId
            };
        }
    }
}
