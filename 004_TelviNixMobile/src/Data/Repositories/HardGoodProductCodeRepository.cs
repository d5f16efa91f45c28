/*
 * Reads hard-good product codes from the local SQLite store and maps each HardGoodProductCodeTable
 * row to a HardGoodProductCode model through one shared converter. Each method opens its own
 * connection from the injected database manager and disposes it before returning, so no state is
 * kept between calls. Search builds raw SQL with LIKE parameters, lets RepositoryUtilities add
 * ordering, and caps the result at 200 rows.
 */
using System.Collections.Generic;
using System.Linq;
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
    public class HardGoodProductCodeRepository
    {
        private readonly IDatabaseManager databaseManager;

        public HardGoodProductCodeRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public HardGoodProductCode Get(int id)
        {
            using (var connection = databaseManager.ConnectionFor<HardGoodProductCodeTable>())
            {
                // A missing id gives a null row, and the converter passes it on as null rather
                // than throwing.
                var row = connection.Table<HardGoodProductCodeTable>().SingleOrDefault(o => o.Id == id);

                return ConvertToHardGoodProductCode(row);
            }
        }

        private HardGoodProductCode ConvertToHardGoodProductCode(HardGoodProductCodeTable hg)
        {
            // Null in gives null out, which is how Get reports an unknown id.
            if (hg == null)
                return null;
            return new HardGoodProductCode
            {
                Id = hg.Id,
                Name = hg.Name,
                Description = hg.Description
            };
        }

        public int CountHardGoodProductCodes()
        {
            using (var connection = databaseManager.ConnectionFor<HardGoodProductCodeTable>())
            {
                return connection.ExecuteScalar<int>("select count(1) from HardGoodProductCodes");
            }
        }

        public List<HardGoodProductCode> GetAll()
        {
            using (var connection = databaseManager.ConnectionFor<HardGoodProductCodeTable>())
            {
                var rows = connection.Table<HardGoodProductCodeTable>().ToList();

                // Rows are loaded by ToList and mapped inside the using block, before the
                // connection is disposed.
                return rows.Select(ConvertToHardGoodProductCode).ToList();
            }
        }

        public List<HardGoodProductCode> SearchHardGoodProductCodes(string input)
        {
            var sql = @"select
                            hg.Id,
                            hg.Name,
                            hg.Description
                        from HardGoodProductCodes hg";
            var parameters = new List<object>();

            // With no input the where clause and the ordering are both skipped, so the query
            // returns up to 200 rows in whatever order SQLite yields them.
            if (input.HasValue())
            {
                var toMatch = new SearchString(input).ToFuzzyMatchExpression();
                // Each LIKE takes a pattern and then an escape character, so the pattern and the
                // backslash appear twice, once per column, in the same order as the placeholders
                // below.
                parameters.AddRange(new[]
                {
                    toMatch, @"\", toMatch, @"\"
                });
                sql += @" where Upper(hg.Name) like ? escape ?
                            or Upper(hg.Description) like ? escape ?";

                (sql, parameters) = RepositoryUtilities.AddOrdering(sql, parameters, input,
                    "hg.Name", null);
            }

            // The cap is appended last so that it follows any clause AddOrdering has added.
            sql = sql + " limit 200";
            using (var connection = databaseManager.ConnectionFor<HardGoodProductCodeTable>())
            {
                return connection.Query<HardGoodProductCodeTable>(sql, parameters.ToArray())
                    .Select(ConvertToHardGoodProductCode)
                    .ToList();
            }
        }
    }
}
