/*
 * Reads ownership rows from the local SQLite database and maps them to Ownership models through
 * CreateOwnership. Rows can be loaded as the whole table, by id, by name search or by an id list,
 * and CountOwnerships counts them. Each method opens and disposes its own connection through
 * IDatabaseManager, so no state is kept between calls.
 */
using ServiceStack;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class OwnershipRepository
    {
        private readonly IDatabaseManager databaseManager;
        public OwnershipRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }
        public List<Ownership> GetAllOwnerships()
        {
            using (var dbConnection = databaseManager.ConnectionFor<OwnershipTable>())
            {
                return dbConnection
                            .Table<OwnershipTable>()
                            .ToList()
                            .Select(CreateOwnership)
                            .ToList();
            }
        }

        /// <summary>
        /// Returns null when no row has the id.
        /// </summary>
        public Ownership Get(int id)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OwnershipTable>())
            {
                return dbConnection.Table<OwnershipTable>().Where(at => at.Id == id)
                                                    .ToList()
                                                    .Select(CreateOwnership)
                                                    .SingleOrDefault();
            }
        }

        /// <summary>
        /// The enum cast does not check that OwnershipTypeId is a defined OwnershipTypes value, so
        /// an unknown number passes through unchanged.
        /// </summary>
        private Ownership CreateOwnership(OwnershipTable o)
        {
            return new Ownership
            {
                Id = o.Id,
                Name = o.Name,
                IsDefault = o.IsDefault,
                OwnershipTypeId = (OwnershipTypes)o.OwnershipTypeId
            };
        }

        /// <summary>
        /// A null or empty id list leaves out the where clause and counts every row. Otherwise the
        /// ids are joined into an in list, so ids 3 and 7 count at most those two rows.
        /// </summary>
        public int CountOwnerships(IEnumerable<int> limitToIds)
        {
            var csv =
                limitToIds != null && limitToIds.Any()
                    ? limitToIds.ToCsv().Trim()
                    : null;
            var where = csv.HasValue() ? $"where {nameof(Ownership.Id)} in ({csv})" : null;
            using (var conn = databaseManager.ConnectionFor<OwnershipTable>())
            {
                return conn.ExecuteScalar<int>($"select count(1) from Ownerships {where}");
            }
        }

        /// <summary>
        /// Follows the same pattern as OrderRepository.SearchTrips. Empty input returns the first
        /// 200 rows with no filter. Otherwise the fuzzy expression and a backslash escape are bound
        /// against the upper-cased Name, and ordering is added before the limit.
        /// </summary>
        public List<Ownership> SearchOwnerships(string input)
        {
            var sql = $@"select
                            o.Id,
                            o.Name,
                            o.IsDefault,
                            o.OwnershipTypeId
                        from Ownerships o";
            var parameters = new List<object>();

            if (input.HasValue())
            {
                var fuzzyMatch = new SearchString(input).ToFuzzyMatchExpression();
                parameters.AddRange(new[] { fuzzyMatch, "\\"});

                sql += $" where Upper(o.{nameof(OwnershipTable.Name)}) like ? escape ?";

                (sql, parameters) = RepositoryUtilities.AddOrdering(sql, parameters, input, $"o.{nameof(OwnershipTable.Name)}");
            }

            sql += " limit 200";

            using (var con = databaseManager.ConnectionFor<OwnershipTable>())
            {
                return con.Query<OwnershipTable>(sql, parameters.ToArray())
                          .Select(CreateOwnership)
                          .ToList();
            }
        }

        /// <summary>
        /// An id list with no elements returns an empty list without querying. Otherwise the ids go
        /// straight into the in clause as comma-separated values.
        /// </summary>
        public List<Ownership> GetMany(IEnumerable<int> ids)
        {
            var idCSV = ids?.ToCsv().Trim();

            if (ids.None()) return new List<Ownership>();
            var sql = $@"select
                            o.Id,
                            o.Name,
                            o.IsDefault,
                            o.OwnershipTypeId
                        from Ownerships o
                        where Id in ({idCSV})";


                using (var con = databaseManager.ConnectionFor<OwnershipTable>())
                {
                    return con.Query<OwnershipTable>(sql)
                              .Select(CreateOwnership)
                              .ToList();
                }
        }
    }
}
