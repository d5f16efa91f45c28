/*
 * Reads racks from the reference database and maps each RackTable row to a Rack model. Lookups by
 * id or by name go through the base class's predicate helpers. The search instead builds raw SQL
 * with positional ? placeholders, so that an optional fuzzy name filter and its ordering can be
 * added before a fixed 200-row cap.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class RackRepository(IDatabaseManager databaseManager) : BaseRepository<RackTable, Rack>(DatabaseType.Reference, databaseManager)
    {
        public Rack Get(int id)
        {
            return GetSingleItemAsModel(r => r.Id == id);
        }

        public Rack GetByName(string rackName)
        {
            // Matches the name exactly as it is given; no trimming or case change is applied here.
            return GetSingleItemAsModel(r => r.Name == rackName);
        }

        public IEnumerable<Rack> SearchRacks(string input)
        {
            var sql = @"select *
                          from Racks r";

            var parameters = new List<object>();

            // With no input, neither a where clause nor ordering is added, so the query returns at
            // most the first 200 racks unfiltered.
            if (input.HasValue())
            {
                var fuzzyMatchString = new SearchString(input).ToFuzzyMatchExpression(true);
                // The order of the parameters must follow the placeholders: first the like
                // pattern, then the backslash used as the escape character.
                parameters.AddRange([fuzzyMatchString, @"\"]);
                sql += " where Upper(r.Name) like ? escape ?";

                (sql, parameters) = AddOrdering(sql, parameters, input, "r.Name", null);
            }

            // The limit is appended last so that it follows any where and order clauses, which is
            // where SQL requires it.
            sql += " limit 200";

            return QueryItemsAsModels(sql, [.. parameters]);
        }

        public int CountRacks()
        {
            return ExecuteScalar<int>("select count(1) from Racks", []);
        }

        protected override Rack ConvertToModel(RackTable table)
        {
            return new Rack
            {
                Id = table.Id,
                Name = table.Name,
                MaxPressure = table.MaxPressure,
                UnitOfMeasureId = table.UnitOfMeasureId
            };
        }
    }
}
