/*
 * Looks up holders in the local SQLite store, and falls back to LocationRepository when a code
 * matches a delivery id instead of a holder. Single and bulk lookups share GetHolders, which runs
 * a LINQ filter on HolderTable and maps rows through CreateHolder. Search and id-list queries
 * build raw SQL and reuse the same mapper. Optional id lists narrow counts and searches by
 * splicing their comma-separated text into an IN clause. Each call opens and disposes its own
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Helpers;
using TelviNix.Mobile.ApiRequests;
using ServiceStack;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Data.Repositories
{
    public class HolderRepository
    {
        private readonly IDatabaseManager databaseManager;
        private readonly LocationRepository locationRepository;
        public HolderRepository(IDatabaseManager databaseManager, LocationRepository locationRepository)
        {
            this.databaseManager = databaseManager;
            this.locationRepository = locationRepository;
        }

        public int CountHolders(IEnumerable<int> limitToIds = null)
        {
            // A null or empty list leaves idWhere null, and concatenating null adds nothing, so
            // the count then covers every holder.
            var idList = (limitToIds != null && limitToIds.Any()) ? limitToIds.ToCsv().Trim() : null;
            var idWhere = idList.HasValue() ? "where Id in (" + idList + ")" : null;

            using (var connection = databaseManager.ConnectionFor<HolderTable>())
            {
                return connection.ExecuteScalar<int>("select count(1) from Holders " + idWhere);
            }
        }

        /// <summary>
        /// A positive TId takes priority over MId, and a holder with neither set gives null.
        /// </summary>
        public Holder GetByExample(Holder holder)
        {
            if (holder.TId > 0) { return Get(holder.TId); }
            if (holder.MId.HasValue()) { return GetByHolderStr(holder.MId); }
            return null;
        }

        public Holder Get(int holderTId)
        {
            return GetHolders(h => h.Id == holderTId).SingleOrDefault();
        }

        public List<Holder> GetAllHolders()
        {
            return GetHolders(h => true);
        }

        public Holder GetByHolderStr(string holderStr)
        {
            // Both sides are upper-cased so the match ignores case, and more than one matching row
            // makes SingleOrDefault throw.
            return GetHolders(h => h.HolderStr.ToUpper() == holderStr.ToUpper()).SingleOrDefault();
        }

        public Holder GetByHolderStrOrDeliveryId(string holderStrOrDeliveryId)
        {
            var holder = GetByHolderStr(holderStrOrDeliveryId);
            if (holder != null) { return holder; }

            var location = locationRepository.GetByDeliveryId(holderStrOrDeliveryId);
            // The built holder keeps TId at 0, so it is not a stored holder row and carries only
            // the delivery id as MId and the location name.
            if (location != null) { return new Holder { MId = location.DeliveryId, Name = location.Name }; }

            return null;
        }

        private List<Holder> GetHolders(Expression<Func<HolderTable, bool>> filter)
        {
            using (var connection = databaseManager.ConnectionFor<HolderTable>())
            {
                // The filter is applied by the table query, and the rows are loaded and mapped
                // while the connection is still open.
                var rows = connection.Table<HolderTable>().Where(filter).ToList();

                return rows.Select(CreateHolder).ToList();
            }
        }

        private static Holder CreateHolder(HolderTable he)
        {
            return new Holder
            {
                TId = he.Id,
                Name = he.HolderName,
                MId = he.HolderStr,
                ReceiptEmailAddress = he.ReceiptEmailAddress,
                ParentId = he.ParentId
            };
        }

        /// <summary>
        /// Departments are holders whose ParentId points at the given holder, so finding one such
        /// row is enough.
        /// </summary>
        public bool HasDepartments(int holderTId)
        {
            using (var connection = databaseManager.ConnectionFor<HolderTable>())
            {
                var row = connection.Table<HolderTable>()
                    .Where(h => h.ParentId == holderTId)
                    .FirstOrDefault();

                return row != null;
            }
        }

        public List<Holder> SearchHolders(string input, IEnumerable<int> limitToIds = null)
        {
            // Without input no search runs: an id list, if given, goes through GetMany, otherwise
            // every holder is returned, and neither path applies the 200-row cap.
            if (input.DoesNotHaveValue())
            {
                if (!limitToIds.None())
                    return GetMany(limitToIds);
                return GetAllHolders();
            }

            var sql = @"select * from Holders h";
            var parameters = new List<object>();

            var toMatch = new SearchString(input).ToFuzzyMatchExpression();
            parameters.AddRange(new[]
            {
                toMatch, @"\", toMatch, @"\"
            });
            // The OR is parenthesized so that the id restriction added next applies to both column
            // matches.
            sql += @" where (Upper(h.HolderStr) like ? escape ?
                            or Upper(h.HolderName) like ? escape ?)";

            if (limitToIds != null && limitToIds.Any())
            {
                var idList = limitToIds.ToCsv().Trim();
                sql += " and h.Id in (" + idList + ")";
            }
            (sql, parameters) = RepositoryUtilities.AddOrdering(sql, parameters, input, "h.HolderStr", "h.HolderName");
            sql = sql + " limit 200";

            using (var connection = databaseManager.ConnectionFor<HolderTable>())
            {
                return connection.Query<HolderTable>(sql, parameters.ToArray())
                    .Select(CreateHolder)
                    .ToList();
            }
        }

        public List<Holder> GetMany(IEnumerable<int> ids)
        {
            if (ids.None())
                return new List<Holder>();

            // The ids are concatenated into the SQL, so this query passes no parameters.
            var idList = ids?.ToCsv().Trim();
            var sql = @"select * from Holders h where h.Id in (" + idList + ")";
            using (var connection = databaseManager.ConnectionFor<HolderTable>())
            {
                return connection.Query<HolderTable>(sql)
                    .Select(CreateHolder)
                    .ToList();
            }
        }
    }
}
