/*
 * Reads common carriers from the reference database. It can fetch one carrier by id, count all
 * carriers, or run a LIKE search on the carrier name that returns at most 200 rows.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq.Expressions;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CommonCarrierRepository : BaseRepository<CommonCarrierTable, CommonCarrier>
	{
        public CommonCarrierRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager) { }

        public CommonCarrier Get(int id)
        {
            // Id is the primary key, so at most one row can match; a missing id gives null.
            return GetSingleItemAsModel(o => o.Id == id);
        }

        protected override CommonCarrier ConvertToModel(CommonCarrierTable table)
        {
            return new CommonCarrier
            {
                Id = table.Id,
                CarrierName = table.CarrierName,
                ValidationPattern = table.ValidationPattern,
                ValidationMessage = table.ValidationMessage
            };
        }

        public int CountCommonCarriers()
        {
            return ExecuteScalar<int>(@"SELECT COUNT(1) FROM CommonCarriers");
        }

        /// <summary>
        /// Without a filter, this returns up to 200 carriers in no set order. With a filter, a name
        /// matches when it holds the filter's characters in order, ignoring spaces and case: "ab"
        /// becomes "%A%B%" and matches "ALBANY".
        /// </summary>
        public IEnumerable<CommonCarrier> SearchCommonCarriers(string filter)
        {
            var query = @"SELECT cc.Id, cc.CarrierName, cc.ValidationPattern, cc.ValidationMessage
                FROM CommonCarriers cc ";
            var args = new List<object>();
            if (filter.HasValue())
            {
                var searchString = new SearchString(filter).ToFuzzyMatchExpression(true);
                // These two values bind to the two placeholders of the WHERE clause added next;
                // the ordering arguments must come after them.
                args.AddRange(new[] { searchString, @"\" });
                query += @" WHERE Upper(cc.CarrierName) LIKE ? escape ?";
                (query, args) = AddOrdering(query, args, filter, "cc.CarrierName");
            }

            // LIMIT goes last, after any ORDER BY, so a filtered search keeps the 200 best-ranked
            // rows.
            query += @" LIMIT 200";

            return QueryItemsAsModels(query, args.ToArray());
        }
    }
}
